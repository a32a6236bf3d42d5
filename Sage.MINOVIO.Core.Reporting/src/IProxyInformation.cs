namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// The state of an out-of-process report proxy.
	/// </summary>
	public interface IProxyInformation
	{
		bool KillProxyOnReportClose { get; set; }

		IReport KillProxyOnReportCloseReport { get; set; }

		int NumberReportFormsOpen { get; }

		bool IsProxyDead { get; }
	}
}
