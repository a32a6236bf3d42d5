namespace Sage.Business.Reporting
{
	/// <summary>
	/// Supplies the report menu entries of an application.
	/// </summary>
	public interface IReportInfoProvider
	{
        // get the info for the collection of report
        IReportElementInfoCollection GetReportElements(string app);

		// determines if the provider has any report elements to show
		bool HasReportElements(string app);
	}
}
