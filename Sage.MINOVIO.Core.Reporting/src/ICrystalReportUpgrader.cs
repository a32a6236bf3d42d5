namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// Upgrades Crystal report files saved by older versions to the version the viewer opens.
	/// </summary>
	public interface ICrystalReportUpgrader
	{
		/// <summary>Upgrades one report file; true when it is upgraded (or needed no upgrade).</summary>
		bool UpgradeCrystalReport(string reportFilename, bool overwriteReportFile, int numberTries);

		/// <summary>The counts of the upgrades done, as XML (see CrystalReportsStatistics).</summary>
		string GetStatisticsAsXML();

		/// <summary>The log of the upgrades done, as XML.</summary>
		string GetLogAsXML();
	}
}
