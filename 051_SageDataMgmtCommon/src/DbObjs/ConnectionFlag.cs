namespace Sage.DataMgmtCommon.DbObjs
{
	/// <summary>
	/// The connection values the login window may let the user change; LoginOptions keeps one bit
	/// per value, so they run from zero without gaps.
	/// </summary>
	public enum ConnectionFlag
	{
		Server,
		Database,
		Login,
		Password
	}
}
