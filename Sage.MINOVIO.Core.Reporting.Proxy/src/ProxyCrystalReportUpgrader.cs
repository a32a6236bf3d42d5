using System;
using System.ServiceModel;
using Sage.ELNETIA.CoreProxy.Reporting;
using Sage.MINOVIO.Core.Proxy;

namespace Sage.MINOVIO.Core.Reporting.Proxy
{
	/// <summary>
	/// An ICrystalReportUpgrader in the report proxy: each call goes to the proxy's CrystalReportUpgraderService with
	/// this upgrader's id, over the named pipe that the proxy's process id names.
	/// </summary>
	internal class ProxyCrystalReportUpgrader : ICrystalReportUpgrader
	{
		private readonly ProxyManager _proxyManager;
		private readonly string _id = Guid.NewGuid().ToString();
		private ICrystalReportUpgraderService _service;

		public ProxyCrystalReportUpgrader(ProxyManager proxyManager)
		{
			_proxyManager = proxyManager;
		}

		private ICrystalReportUpgraderService Service
		{
			get
			{
				if (_service == null)
				{
					NetNamedPipeBinding binding = new NetNamedPipeBinding { MaxReceivedMessageSize = int.MaxValue };
					_service = new ChannelFactory<ICrystalReportUpgraderService>(binding, _proxyManager.ServiceInformation.CrystalReportUpgraderServiceURI).CreateChannel();
				}
				return _service;
			}
		}

		public bool UpgradeCrystalReport(string reportFilename, bool overwriteReportFile, int numberTries)
		{
			return Service.UpgradeCrystalReport(_id, reportFilename, overwriteReportFile, numberTries);
		}

		public string GetStatisticsAsXML()
		{
			return Service.GetStatisticsAsXML(_id);
		}

		public string GetLogAsXML()
		{
			return Service.GetLogAsXML(_id);
		}
	}
}
