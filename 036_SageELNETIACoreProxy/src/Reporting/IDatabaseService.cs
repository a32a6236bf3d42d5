using System.ServiceModel;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
	/// <summary>
	/// Provides access to database members.
	/// </summary>
	[ServiceContract(Namespace = "http://vendor.example/ELNETIA.ServiceContracts.Reporting")]
	public interface IDatabaseService
	{
		/// <summary>
		/// return all tables in database
		/// </summary>
		/// <param name="strDatabaseGUID"></param>
		/// <returns>list of tables</returns>
		[OperationContract]
		string[] GetDatabaseTables(string strDatabaseGUID);
    }
}
