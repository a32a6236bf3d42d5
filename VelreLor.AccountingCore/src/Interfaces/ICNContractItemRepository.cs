namespace VelreLor.AccountingCore.Interfaces
{
	/// <summary>The items of the active contracts.</summary>
	public interface ICNContractItemRepository
	{
		bool Exists(string contract, string contractItem);
	}
}
