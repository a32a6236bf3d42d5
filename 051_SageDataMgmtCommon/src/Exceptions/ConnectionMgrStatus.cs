namespace Sage.DataMgmtCommon.Exceptions
{
	/// <summary>
	/// What failed in a ConnectionMgr call.
	/// </summary>
	public enum ConnectionMgrStatus
	{
		InvalidConnectionStringPath,
		DeleteExistingConnectionFile,
		CreateConnectionStringFile,
		ConnectionStringFileNotFound,
		InvalidConnectionStringFile,
		SaveConnectionFile,
		AddConnectionEntry
	}
}
