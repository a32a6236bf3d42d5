using System.ServiceModel;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
	/// <summary>
	/// Provides report upgrader services to users of client applications.
	/// </summary>
	[ServiceContract(Namespace = "http://vendor.example/ELNETIA.ServiceContracts.Reporting")]
	public interface ICrystalReportUpgraderService
	{
        /// <summary>
        /// Upgrade a crystal report
        /// </summary>
        /// <param name="strUpgraderGUID"></param>
        /// <param name="strReportFilename"></param>
        /// <param name="bOverwriteReportFile"></param>
        /// <param name="nNumberTries"></param>
        /// <returns></returns>
        [OperationContract]
		bool UpgradeCrystalReport(
			string strUpgraderGUID,
			string strReportFilename,
			bool bOverwriteReportFile,
			int nNumberTries);

		/// <summary>
		/// Get statistics about the process of upgrading a crystal report as an serialized XML document
		/// </summary>
		/// <param name="strUpgraderGUID"></param>
		/// <returns></returns>
		[OperationContract]
		string GetStatisticsAsXML(string strUpgraderGUID);

		/// <summary>
		/// Get a log detailing the process of upgrading a crystal report as an serialized XML document
		/// </summary>
		/// <param name="strUpgraderGUID"></param>
		/// <returns></returns>
		[OperationContract]
		string GetLogAsXML(string strUpgraderGUID);
    }
}
