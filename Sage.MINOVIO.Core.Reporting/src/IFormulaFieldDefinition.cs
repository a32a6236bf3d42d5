namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// A formula field of a report.
	/// </summary>
	public interface IFormulaFieldDefinition
	{
		string Name { get; }

		/// <summary>The formula's text.</summary>
		string Text { get; set; }

		FieldValueType ValueType { get; }
	}
}
