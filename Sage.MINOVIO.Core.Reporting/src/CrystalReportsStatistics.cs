using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// What upgrading Crystal reports gave: the reports that succeeded, the formulas that were fixed and the
	/// exceptions met. It travels between processes as XML (GetAsXML, AddFromXML).
	/// </summary>
	public class CrystalReportsStatistics
	{
		public List<string> SuccessfulReportFilenames { get; set; } = new List<string>();

		public List<CrystalReportsStatisticsFormulaChangeEntry> FormulaChangeEntries { get; set; } = new List<CrystalReportsStatisticsFormulaChangeEntry>();

		public List<CrystalReportsStatisticsExceptionEntry> ExceptionEntries { get; set; } = new List<CrystalReportsStatisticsExceptionEntry>();

		public string GetAsXML()
		{
			using (StringWriter writer = new StringWriter())
			{
				new XmlSerializer(typeof(CrystalReportsStatistics)).Serialize(writer, this);
				return writer.ToString();
			}
		}

		/// <summary>Adds the entries of statistics given as XML.</summary>
		public void AddFromXML(string xml)
		{
			CrystalReportsStatistics other = (CrystalReportsStatistics)new XmlSerializer(typeof(CrystalReportsStatistics)).Deserialize(new StringReader(xml));
			SuccessfulReportFilenames.AddRange(other.SuccessfulReportFilenames);
			FormulaChangeEntries.AddRange(other.FormulaChangeEntries);
			ExceptionEntries.AddRange(other.ExceptionEntries);
		}
	}
}
