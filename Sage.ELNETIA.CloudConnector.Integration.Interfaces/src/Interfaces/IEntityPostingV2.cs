using System.Collections.Generic;
using System.Security;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces
{
	/// <summary>The time entries with union fields that the connector's second version posts.</summary>
	public interface IEntityPostingV2
	{
		PostEntryResponse<TimeEntryV2> PostTimeEntryV2(string username, SecureString password, string dataFolderPath, IEnumerable<TimeEntryV2> timeEntries);
	}
}
