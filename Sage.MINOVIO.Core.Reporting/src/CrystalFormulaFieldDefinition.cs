/*
 * Wraps one named formula of a report. Text reads and writes the document's formula text under
 * Name on each access, so nothing is cached here, and the value type is always string.
 */
using CrystalDecisions.CrystalReports.Engine;

namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// IFormulaFieldDefinition over a formula field of a Crystal report.
	/// </summary>
	internal class CrystalFormulaFieldDefinition : IFormulaFieldDefinition
	{
		private readonly ReportDocument _document;

		public CrystalFormulaFieldDefinition(ReportDocument document, string name)
		{
			_document = document;
			Name = name;
		}

		public string Name { get; private set; }

		public string Text
		{
			get { return _document.FormulaFields[Name]; }
			set { _document.FormulaFields[Name] = value; }
		}

		public FieldValueType ValueType
		{
			get { return FieldValueType.String; }
		}
	}
}
