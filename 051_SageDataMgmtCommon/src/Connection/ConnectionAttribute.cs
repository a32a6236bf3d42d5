namespace Sage.DataMgmtCommon.Connection
{
	/// <summary>
	/// The values of a connection entry in the connection file.
	/// </summary>
	public enum ConnectionAttribute
	{
		Name,
		Server,
		MachineName,
		Database,
		Port,
		Login,
		Password
	}
}
