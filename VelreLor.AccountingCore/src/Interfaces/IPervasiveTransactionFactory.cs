namespace VelreLor.AccountingCore.Interfaces
{
	/// <summary>Names the holder of the data files a piece of work reserves: this process on this machine.</summary>
	public interface IPervasiveTransactionFactory
	{
		string CreateHolderId();
	}
}
