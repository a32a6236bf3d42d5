namespace Sage.Business.AOF
{
	/// <summary>
	/// Where a list-provider control takes its list from. Datasource: the rows of the data source
	/// bound to the control.
	/// </summary>
	public enum ListProviderStyle
	{
		Datasource
	}
}
