using Sage.MINOVIO.Core.Proxy;

namespace Sage.MINOVIO.Core.Reporting.Proxy
{
	/// <summary>
	/// Creates report objects that live in the report proxy a ProxyManager runs.
	/// </summary>
	public class ProxyReportFactory
	{
		/// <summary>An upgrader in the proxy; the proxy may be started after this call, before the first use.</summary>
		public ICrystalReportUpgrader CreateCrystalReportUpgrader(ProxyManager proxyManager)
		{
			return new ProxyCrystalReportUpgrader(proxyManager);
		}
	}
}
