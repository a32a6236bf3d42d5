namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// The value type of a report field.
	/// </summary>
	public enum FieldValueType
	{
		None,
		String,
		Number,
		DateTime,
		Boolean
	}
}
