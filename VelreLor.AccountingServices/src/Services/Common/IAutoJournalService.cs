namespace VelreLor.AccountingServices.Services.Common
{
	/// <summary>Names the journals that processing saves by itself.</summary>
	public interface IAutoJournalService
	{
		/// <summary>A new file path for a journal of the application's task.</summary>
		string GetFilePathName(string application, string task, string extension);
	}
}
