namespace VelreLor.AccountingCore.Interfaces
{
	/// <summary>The company data folder that the accounting services work on.</summary>
	public interface IVirtualDataFolder
	{
		string Path { get; }
	}
}
