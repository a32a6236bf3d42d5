namespace Sage.UI.AppShell.Interfaces
{
	/// <summary>
	/// The session of the open company.
	/// </summary>
	public interface ICRESessionService
	{
		string CompanyDataFolder { get; }
	}
}
