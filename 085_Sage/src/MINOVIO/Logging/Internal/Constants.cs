namespace Sage.MINOVIO.Logging.Internal
{
	/// <summary>
	/// Texts the log viewer builds its row filters from.
	/// </summary>
	internal static class Constants
	{
		/// <summary>A DataTable.Select filter: column {0} equals the number {1}.</summary>
		public const string QueryFormat2 = "{0} = {1}";
	}
}
