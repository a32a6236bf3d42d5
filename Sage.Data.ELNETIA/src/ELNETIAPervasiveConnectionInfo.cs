namespace Sage.Data.ELNETIA
{
	/// <summary>The connection info of company data kept in a Pervasive database in the data folder.</summary>
	public class ELNETIAPervasiveConnectionInfo : AccountingConnectionInfo
	{
		public ELNETIAPervasiveConnectionInfo(string dataFolder, string userName, string password)
			: base(dataFolder, userName, password)
		{
		}
	}
}
