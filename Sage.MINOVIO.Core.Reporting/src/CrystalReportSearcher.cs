using System;
using System.Collections.Generic;
using System.Drawing;
using CrystalDecisions.CrystalReports.Engine;

namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// Searches a Crystal report for a text: its title, its formulas, its parameter fields and its tables. Each place
	/// found is written to the log.
	/// </summary>
	public class CrystalReportSearcher
	{
		private readonly ILog _log;

		public CrystalReportSearcher(ILog log)
		{
			_log = log;
		}

		/// <summary>The number of places in the report that hold the pattern.</summary>
		public int SearchCrystalReport(string reportFilename, string pattern, bool ignoreCase)
		{
			ReportDocument document = new ReportDocument();
			document.Load(reportFilename);
			List<KeyValuePair<string, string>> places = new List<KeyValuePair<string, string>>();
			places.Add(new KeyValuePair<string, string>("Title", document.SummaryInfo.ReportTitle ?? ""));
			foreach (KeyValuePair<string, string> formula in document.FormulaFields)
				places.Add(new KeyValuePair<string, string>("Formula " + formula.Key, formula.Value));
			foreach (string parameter in document.ParameterFields)
				places.Add(new KeyValuePair<string, string>("Parameter field", parameter));
			foreach (KeyValuePair<string, string> table in document.Tables)
				places.Add(new KeyValuePair<string, string>("Table " + table.Key, table.Value));
			document.Close();

			StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
			int found = 0;
			foreach (KeyValuePair<string, string> place in places)
			{
				if (place.Value.IndexOf(pattern, comparison) < 0)
					continue;
				if (found++ == 0)
					_log.WriteLine(string.Format("'{0}':", reportFilename), true, Color.Black);
				_log.IndentLevel++;
				_log.WriteLine(string.Format("{0}:  {1}", place.Key, place.Value));
				_log.IndentLevel--;
			}
			return found;
		}
	}
}
