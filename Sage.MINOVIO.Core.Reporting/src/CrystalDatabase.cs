using System.Linq;
using CrystalDecisions.CrystalReports.Engine;

namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// The database of a Crystal report: its tables.
	/// </summary>
	internal class CrystalDatabase : IDatabase
	{
		private readonly ReportDocument _document;

		public CrystalDatabase(ReportDocument document)
		{
			_document = document;
		}

		public IDatabaseTable[] DatabaseTables
		{
			get { return _document.Tables.Select(t => (IDatabaseTable)new CrystalDatabaseTable(_document, t.Key, t.Value)).ToArray(); }
		}
	}
}
