namespace VelreLor.AccountingCore.Interfaces.Repository_Interfaces
{
	/// <summary>The installation's global settings.</summary>
	public interface IGlobalSettingsRepository
	{
		/// <summary>The folder where the journals of the application are saved.</summary>
		string GetJournalFolder(string application);
	}
}
