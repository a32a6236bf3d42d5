/*
 * Each method takes the user's credentials, the data folder and the hash from an earlier answer,
 * and returns one entity list. GetJobs and GetVendors return subclasses of EntityContainer whose
 * constructors pass straight through to it; the other shown methods return EntityContainer
 * directly.
 */
using System.Security;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces
{
	/// <summary>
	/// The entity lists the connector reads from a company data folder. Each answer carries the hash
	/// of its values; when it equals the hash given, the list is empty.
	/// </summary>
	public interface IEntityRetrieval
	{
		/// <summary>
		/// hashValue is the Hash from the caller's previous answer. When it still matches, the
		/// answer comes back with Unchanged set and no entities, so the caller can keep the list it
		/// already has.
		/// </summary>
		GetJobsResponse GetJobs(string username, SecureString password, string dataFolderPath, string hashValue);
		EntityContainer<SubJob> GetSubJobs(string userName, SecureString password, string dataFolderPath, string hashValue);
		EntityContainer<CostCode> GetCostCodes(string userName, SecureString password, string dataFolderPath, string hashValue);
		EntityContainer<Category> GetCategories(string userName, SecureString password, string dataFolderPath, string hashValue);
		EntityContainer<Employee> GetEmployees(string userName, SecureString password, string dataFolderPath, string hashValue);
		EntityContainer<PayType> GetPayTypes(string userName, SecureString password, string dataFolderPath, string hashValue);
		EntityContainer<Certification> GetCertifications(string userName, SecureString password, string dataFolderPath, string hashValue);
		EntityContainer<Equipment> GetEquipments(string userName, SecureString password, string dataFolderPath, string hashValue);
		EntityContainer<EquipmentCostCode> GetEquipmentCostCodes(string userName, SecureString password, string dataFolderPath, string hashValue);
		GetVendorsResponse GetVendors(string username, SecureString password, string dataFolderPath, string hashValue);
		GetContactsResponse GetContacts(string username, SecureString password, string dataFolderPath, string hashValue);
	}
}
