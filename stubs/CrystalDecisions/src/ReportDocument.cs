// Stand-in for Crystal Reports' engine (CrystalDecisions.CrystalReports.Engine.ReportDocument): not served, so this
// opens a report file in a plain text form instead of the .rpt format:
//
//     Crystal Reports 14.0            first line: the signature and the version of Crystal Reports that saved it
//     ReportTitle=Job Cost Summary    the title in the report's summary properties (may be absent)
//     ParameterField=StartDate        one line for each parameter field, in order
//
// Other lines are ignored. A file without the signature is not a report: Load throws LoadSaveReportException.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportDocument
	{
		private const string SIGNATURE = "Crystal Reports ";

		private readonly List<string> _parameterFields = new List<string>();

		public SummaryInfo SummaryInfo { get; private set; }

		/// <summary>The names of the report's parameter fields.</summary>
		public ReadOnlyCollection<string> ParameterFields
		{
			get { return _parameterFields.AsReadOnly(); }
		}

		/// <summary>The major version of Crystal Reports that saved the file.</summary>
		public int MajorVersion { get; private set; }

		public void Load(string filename)
		{
			string[] lines = File.ReadAllLines(filename);
			Version version;
			if (lines.Length == 0 || !lines[0].StartsWith(SIGNATURE, StringComparison.Ordinal)
				|| !Version.TryParse(lines[0].Substring(SIGNATURE.Length).Trim(), out version))
			{
				throw new LoadSaveReportException("Load report failed: " + filename + " is not a report file.");
			}

			MajorVersion = version.Major;
			SummaryInfo = new SummaryInfo();
			_parameterFields.Clear();
			foreach (string line in lines)
			{
				int equals = line.IndexOf('=');
				if (equals < 0)
					continue;
				string value = line.Substring(equals + 1).Trim();
				switch (line.Substring(0, equals).Trim())
				{
					case "ReportTitle":
						SummaryInfo.ReportTitle = value;
						break;
					case "ParameterField":
						_parameterFields.Add(value);
						break;
				}
			}
		}
	}
}
