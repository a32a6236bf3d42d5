// Stand-in for Crystal Reports' engine (CrystalDecisions.CrystalReports.Engine.ReportDocument): not served, so this
// opens a report file in a plain text form instead of the .rpt format:
//
//     Crystal Reports 14.0            first line: the signature and the version of Crystal Reports that saved it
//     ReportTitle=Job Cost Summary    the title in the report's summary properties (may be absent)
//     ParameterField=StartDate        one line for each parameter field, in order
//     FormulaField=Name=text          one line for each formula field: its name and its text
//     Table=alias=name                one line for each database table: its alias in the report and its name
//
// Other lines are ignored. SaveAs writes the report back with this engine's version (14.0). A file without the signature is not a report: Load throws LoadSaveReportException.
// ExportToDisk writes a one-page PDF listing the title, the data source and each parameter field's current value.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportDocument
	{
		private const string SIGNATURE = "Crystal Reports ";

		/// <summary>The version of this engine, which SaveAs writes.</summary>
		private const string CURRENT_VERSION = "14.0";

		private readonly List<string> _parameterFields = new List<string>();
		private readonly Dictionary<string, object> _parameterValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		private string _dataSource = "";

		/// <summary>The file the report was loaded from.</summary>
		public string FileName { get; private set; }

		/// <summary>The minor version of Crystal Reports that saved the file.</summary>
		public int MinorVersion { get; private set; }

		/// <summary>The report's database tables, in order: alias and name.</summary>
		public List<KeyValuePair<string, string>> Tables { get; } = new List<KeyValuePair<string, string>>();

		/// <summary>The report's formula fields: name and text.</summary>
		public Dictionary<string, string> FormulaFields { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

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
			MinorVersion = version.Minor;
			FileName = filename;
			Tables.Clear();
			SummaryInfo = new SummaryInfo();
			_parameterFields.Clear();
			_parameterValues.Clear();
			FormulaFields.Clear();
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
					case "Table":
						int aliasEnd = value.IndexOf('=');
						Tables.Add(new KeyValuePair<string, string>(aliasEnd < 0 ? value : value.Substring(0, aliasEnd).Trim(), aliasEnd < 0 ? value : value.Substring(aliasEnd + 1).Trim()));
						break;
					case "FormulaField":
						int nameEnd = value.IndexOf('=');
						FormulaFields[nameEnd < 0 ? value : value.Substring(0, nameEnd).Trim()] = nameEnd < 0 ? "" : value.Substring(nameEnd + 1).Trim();
						break;
				}
			}
		}

		/// <summary>Logs the report's tables on to the given server (here: the company data folder).</summary>
		public void SetDatabaseLogon(string user, string password, string server, string database)
		{
			_dataSource = server;
		}

		/// <summary>Sets the current value of a parameter field; the value stays until it is set again.</summary>
		public void SetParameterValue(string name, object val)
		{
			if (!_parameterFields.Exists(field => string.Equals(field, name, StringComparison.OrdinalIgnoreCase)))
				throw new ArgumentException("Invalid parameter field name: " + name);
			_parameterValues[name] = val;
		}

		/// <summary>
		/// Saves the report in the current version's form: the version line of this engine, then the report's
		/// other lines as they were loaded, with its current title.
		/// </summary>
		public void SaveAs(string filename)
		{
			List<string> lines = new List<string> { SIGNATURE + CURRENT_VERSION };
			foreach (string line in File.ReadAllLines(FileName).Skip(1))
			{
				if (!line.StartsWith("ReportTitle=", StringComparison.Ordinal))
					lines.Add(line);
			}
			if (!string.IsNullOrEmpty(SummaryInfo.ReportTitle))
				lines.Insert(1, "ReportTitle=" + SummaryInfo.ReportTitle);
			File.WriteAllLines(filename, lines);
		}

		/// <summary>Releases the loaded report.</summary>
		public void Close()
		{
			_parameterFields.Clear();
			_parameterValues.Clear();
			FormulaFields.Clear();
			Tables.Clear();
		}

		/// <summary>The current value of a parameter field; null while it has none.</summary>
		public object GetParameterValue(string name)
		{
			object value;
			return _parameterValues.TryGetValue(name, out value) ? value : null;
		}

		/// <summary>Exports the report to a file; every parameter field must have a value.</summary>
		public void ExportToDisk(ExportFormatType formatType, string fileName)
		{
			List<string> lines = new List<string> { SummaryInfo.ReportTitle ?? "", "Data source: " + _dataSource };
			foreach (string field in _parameterFields)
			{
				object value;
				if (!_parameterValues.TryGetValue(field, out value))
					throw new InvalidOperationException("Missing parameter values: " + field);
				IEnumerable<string> values = value as IEnumerable<string>;
				lines.Add(field + " = " + (values != null ? string.Join(", ", values) : value));
			}

			StringBuilder content = new StringBuilder("BT /F1 11 Tf 50 800 Td 14 TL\n");
			foreach (string line in lines)
				content.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
			content.Append("ET");
			string[] objects =
			{
				"<< /Type /Catalog /Pages 2 0 R >>",
				"<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
				"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
				"<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
				"<< /Length " + Encoding.ASCII.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream"
			};
			StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
			List<int> offsets = new List<int>();
			for (int i = 0; i < objects.Length; i++)
			{
				offsets.Add(pdf.Length);
				pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
			}
			int xref = pdf.Length;
			pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
			foreach (int offset in offsets)
				pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
			pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
			File.WriteAllText(fileName, pdf.ToString(), Encoding.GetEncoding("ISO-8859-1"));
		}
	}
}
