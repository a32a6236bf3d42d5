namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// Creates the reports of the Crystal Reports engine.
	/// </summary>
	public class ReportFactory
	{
		public IReport CreateReport()
		{
			return new CrystalReport();
		}
	}
}
