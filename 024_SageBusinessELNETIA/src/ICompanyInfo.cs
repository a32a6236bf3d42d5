namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// The company information of a data folder.
	/// </summary>
	public interface ICompanyInfo
	{
		string CompanyName { get; }

		AccountingMethodEnum AccountingMethod { get; set; }

		/// <summary>Whether batches carry control totals.</summary>
		bool BatchTotal { get; set; }
	}
}
