/*
 * Builds the named-pipe address of each service one report proxy offers, from that proxy's process
 * id, so each address leads to that one proxy process. Every URI property passes its service name
 * to Address. Nothing is cached, so each read formats the string again.
 */
namespace Sage.MINOVIO.Core.Proxy
{
	/// <summary>
	/// The named-pipe addresses of one report proxy's services: net.pipe://localhost/Sage.ELNETIA.CoreProxy/
	/// &lt;proxy process id&gt;/&lt;service&gt;, so that each proxy process has its own.
	/// </summary>
	public class ServiceInformation
	{
		/// <summary>
		/// This is the only state, and it is fixed at construction, so one instance always gives
		/// the same addresses. ProxyManager.ServiceInformation builds a new instance from the
		/// current ProxyProcessID on each read.
		/// </summary>
		private readonly int _proxyProcessID;

		public ServiceInformation(int proxyProcessID)
		{
			_proxyProcessID = proxyProcessID;
		}

		private string Address(string service)
		{
			return string.Format("net.pipe://localhost/Sage.ELNETIA.CoreProxy/{0}/{1}", _proxyProcessID, service);
		}

		public string CrystalReportUpgraderServiceURI
		{
			get { return Address("CrystalReportUpgraderService"); }
		}

		public string DatabaseServiceURI
		{
			get { return Address("DatabaseService"); }
		}

		public string DatabaseTableServiceURI
		{
			get { return Address("DatabaseTableService"); }
		}

		public string ExportOptionsServiceURI
		{
			get { return Address("ExportOptionsService"); }
		}

		public string FormulaFieldDefinitionServiceURI
		{
			get { return Address("FormulaFieldDefinitionService"); }
		}

		public string ParameterDiscreteValueServiceURI
		{
			get { return Address("ParameterDiscreteValueService"); }
		}

		public string ParameterFieldDefinitionServiceURI
		{
			get { return Address("ParameterFieldDefinitionService"); }
		}

		public string ParameterRangeValueServiceURI
		{
			get { return Address("ParameterRangeValueService"); }
		}

		public string ParameterValueServiceURI
		{
			get { return Address("ParameterValueService"); }
		}

		public string ProxyInformationServiceURI
		{
			get { return Address("ProxyInformationService"); }
		}

		public string ReportFormServiceURI
		{
			get { return Address("ReportFormService"); }
		}

		public string ReportObjectServiceURI
		{
			get { return Address("ReportObjectService"); }
		}

		public string ReportServiceURI
		{
			get { return Address("ReportService"); }
		}

		public string ReportUserControlServiceURI
		{
			get { return Address("ReportUserControlService"); }
		}

		public string SectionServiceURI
		{
			get { return Address("SectionService"); }
		}

		public string SubreportObjectServiceURI
		{
			get { return Address("SubreportObjectService"); }
		}
	}
}
