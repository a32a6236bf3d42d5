using System.Security;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces
{
	/// <summary>The entity lists of the connector's second version: employees with their union fields, and unions.</summary>
	public interface IEntityRetrievalV2
	{
		EntityContainer<EmployeeV2> GetEmployeesV2(string userName, SecureString password, string connectionInformation, string hashValue);
		EntityContainer<Union> GetUnions(string userName, SecureString password, string connectionInformation, string hashValue);
	}
}
