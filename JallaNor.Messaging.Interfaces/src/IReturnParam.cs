namespace Sage.Messaging
{
	/// <summary>
	/// A named value that a target returns.
	/// </summary>
	public interface IReturnParam
	{
		string Name { get; }

		string Value { get; }

		/// <summary>The value as text (the same as <see cref="Value"/>).</summary>
		string Text { get; }

		/// <summary>The type of the value, e.g. "xsd:string".</summary>
		string Type { get; }
	}
}
