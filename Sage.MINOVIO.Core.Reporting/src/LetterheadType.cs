namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// The letterhead printed on a report.
	/// </summary>
	public enum LetterheadType
	{
		DontPrint,
		Custom
	}
}
