namespace Sage.Configuration.Sql
{
	/// <summary>Tells whether this installation runs in enterprise (SQL Server) mode.</summary>
	public static class EnterpriseInstallationInfo
	{
		public static bool IsEnterpriseInstallationMode
		{
			get { return Paths.Accounting.SystemMode == SystemModeEnum.Enterprise; }
		}
	}
}
