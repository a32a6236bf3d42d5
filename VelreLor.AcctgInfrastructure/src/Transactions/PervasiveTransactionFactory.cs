using System;
using VelreLor.AccountingCore.Interfaces;

namespace VelreLor.AcctgInfrastructure.Transactions
{
	/// <summary>Names this process on this machine as the holder of the data files it reserves.</summary>
	public class PervasiveTransactionFactory : IPervasiveTransactionFactory
	{
		public string CreateHolderId()
		{
			return Environment.MachineName + ":" + System.Diagnostics.Process.GetCurrentProcess().Id;
		}
	}
}
