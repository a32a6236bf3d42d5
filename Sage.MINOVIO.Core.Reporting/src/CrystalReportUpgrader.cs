using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml.Linq;
using CrystalDecisions.CrystalReports.Engine;

namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// Upgrades Crystal report files: each is loaded and saved again by the current engine, over the file or,
	/// without overwriting, to a temporary copy that is deleted (a load and save test). What happened is kept in
	/// its statistics and its log.
	/// </summary>
	public class CrystalReportUpgrader : ICrystalReportUpgrader
	{
		private readonly CrystalReportsStatistics _statistics;
		private readonly ILog _userLog;
		private readonly List<KeyValuePair<string, bool>> _log = new List<KeyValuePair<string, bool>>();

		/// <summary>Writes what it does to the log given too (when not null), and counts into the statistics given
		/// (its own when null).</summary>
		public CrystalReportUpgrader(ILog log, CrystalReportsStatistics statistics)
		{
			_userLog = log;
			_statistics = statistics ?? new CrystalReportsStatistics();
		}

		public bool UpgradeCrystalReport(string reportFilename, bool overwriteReportFile, int numberTries)
		{
			for (int attempt = 1; ; attempt++)
			{
				bool loading = true;
				try
				{
					ReportDocument document = new ReportDocument();
					document.Load(reportFilename);
					loading = false;
					string target = overwriteReportFile ? reportFilename : Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Path.GetExtension(reportFilename));
					document.SaveAs(target);
					if (!overwriteReportFile)
						File.Delete(target);
					document.Close();
					_statistics.SuccessfulReportFilenames.Add(reportFilename);
					Log(string.Format("Upgraded '{0}' from version {1}.{2}.", reportFilename, document.MajorVersion, document.MinorVersion), true);
					return true;
				}
				catch (Exception e)
				{
					if (attempt < numberTries && e is IOException)
					{
						Thread.Sleep(500);
						continue;
					}
					_statistics.ExceptionEntries.Add(new CrystalReportsStatisticsExceptionEntry { ReportFilename = reportFilename, RawExceptionMessage = e.Message, LoadingReport = loading, SavingReport = !loading });
					Log(string.Format("Could not upgrade '{0}': {1}", reportFilename, e.Message), false);
					return false;
				}
			}
		}

		private void Log(string line, bool success)
		{
			_log.Add(new KeyValuePair<string, bool>(line, success));
			if (_userLog != null)
				_userLog.WriteLine(line);
		}

		public string GetStatisticsAsXML()
		{
			return _statistics.GetAsXML();
		}

		/// <summary>The log: a Log element holding one Entry element a line, its Success attribute telling an upgrade
		/// from a failure.</summary>
		public string GetLogAsXML()
		{
			XElement log = new XElement("Log");
			foreach (KeyValuePair<string, bool> line in _log)
				log.Add(new XElement("Entry", new XAttribute("Success", line.Value), line.Key));
			return log.ToString();
		}
	}
}
