using Sage.Data.AOF;

namespace Sage.Data.ELNETIA
{
	/// <summary>The accounting connection info that the process works on now.</summary>
	public static class CurrentConnectionInfo
	{
		private static IConnectionInfo _accountingInfo;

		public static IConnectionInfo GetAccountingInfo()
		{
			return _accountingInfo;
		}

		public static void SetAccountingInfo(IConnectionInfo accountingInfo)
		{
			_accountingInfo = accountingInfo;
		}
	}
}
