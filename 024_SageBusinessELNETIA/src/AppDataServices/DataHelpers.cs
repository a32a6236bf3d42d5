namespace Sage.Business.ELNETIA.AppDataServices
{
	/// <summary>
	/// Numbers the current data folder keeps between runs, in its settings.
	/// </summary>
	public static class DataHelpers
	{
		/// <summary>The last payroll batch id; empty when none was set.</summary>
		public static void GetLastPRBatchId(out string batchId)
		{
			batchId = new DatabaseFolderSettings().DataStore.GetValue("Payroll", "LastBatchId") ?? string.Empty;
		}

		public static void SetLastPRBatchId(string batchId)
		{
			new DatabaseFolderSettings().DataStore.SetValue("Payroll", "LastBatchId", batchId);
		}
	}
}
