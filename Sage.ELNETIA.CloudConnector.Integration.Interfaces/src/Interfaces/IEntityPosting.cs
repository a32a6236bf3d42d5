/*
 * Declares the three kinds of entries that can be posted as batches into a company data folder:
 * time entries, equipment costs and production units. Each call takes a user name, a SecureString
 * password, the folder path and the batch.
 */
using System.Collections.Generic;
using System.Security;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces
{
	/// <summary>The entries the connector posts into a company data folder.</summary>
	public interface IEntityPosting
	{
		/// <summary>
		/// Each result is a PostEntryResponse typed by its entry kind, so callers read back the
		/// same type they sent.
		/// </summary>
		PostEntryResponse<TimeEntry> PostTimeEntry(string username, SecureString password, string dataFolderPath, IEnumerable<TimeEntry> timeEntries);
		PostEntryResponse<EquipmentCost> PostEquipmentCostEntry(string userName, SecureString password, string dataFolderPath, IEnumerable<EquipmentCost> equipmentCosts);
		PostEntryResponse<ProductionUnit> PostProductionUnitEntry(string userName, SecureString password, string dataFolderPath, IEnumerable<ProductionUnit> productionUnits);
	}
}
