namespace Sage.Parser
{
	/// <summary>
	/// Classifications on why a parse discovery failed.
	/// </summary>
	public enum ParseStatus
	{
		/// <summary>
		/// No failure...(Parsing was successful)
		/// </summary>
		Successful = 0,
		/// <summary>
		/// Parsing failed.
		/// </summary>
		/// <remarks>
		/// Indicates issues were discovered during the parsing phase and/or 
		/// the value population phase.
		/// </remarks>
		Failed,
		/// <summary>
		/// No parseable content was registered to iterate through.
		/// </summary>
		NoParseableContentRegistered,
		/// <summary>
		/// An argument is incorrectly formatted or doesn't match the parse
		/// parameters established from the attributes.
		/// </summary>
		InvalidArgSyntax,
		/// <summary>
		/// A given value for an argument is invalid.
		/// </summary>
		/// <remarks>
		/// Commonly seen when a ValidationAttribute is mismatched to an argument.
		/// </remarks>
		InvalidArgValue,
		/// <summary>
		/// An argument has been discovered without a matching value.
		/// </summary>
		/// <remarks>
		/// Commonly seen when discovering switches.
		/// </remarks>
		MissingArgValue,
		/// <summary>
		/// A required argument is missing.
		/// </summary>
		MissingRequiredParameter,
		/// <summary>
		/// An argument is present that isn't registered nor handled.
		/// </summary>
		/// <remarks>
		/// Commonly seen when running a verb driven Command Line Mode
		/// without the full scope of Command Line arguments.
		/// In the case of the Sage.ELNETIA.* parsing containers, all argument
		/// are normalized through the declaring and defining dll.
		/// </remarks>
		UnrecognizedParameter,
		/// <summary>
		/// Value could not be converted to a target type.
		/// </summary>
		/// <remarks>
		/// Commonly seen when converting strings to enums.
		/// </remarks>
		ValueConversion,
		/// <summary>
		/// A value was discovered that does not conform to the established
		/// parse parameters.
		/// </summary>
		/// <remarks>
		/// Commonly seen when an argument does not have enough associate
		/// values to populate the desired target paramter stipulated through
		/// the parse attribute.
		/// Could be seen through ValidationAttributes.
		/// </remarks>
		ValueImproperFormat,
		/// <summary>
		/// The value of a required dependency is missing
		/// </summary>
		Dependency
	}
}
