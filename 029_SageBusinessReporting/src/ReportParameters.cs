/*
 * Wraps a loaded report document and works on its parameter fields directly: it counts them and
 * sets a value by parameter name on that same document.
 */
using CrystalDecisions.CrystalReports.Engine;

namespace Sage.Business.Reporting
{
	/// <summary>
	/// The parameter fields of a loaded report.
	/// </summary>
	public class ReportParameters
	{
		private readonly ReportDocument _document;

		public ReportParameters(ReportDocument document)
		{
			_document = document;
		}

		public int GetParameterCount()
		{
			return _document.ParameterFields.Count;
		}

		public void SetParameterValue(string name, object value)
		{
			_document.SetParameterValue(name, value);
		}
	}
}
