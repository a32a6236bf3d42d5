namespace Sage.DataMgmtCommon.DbObjs
{
	/// <summary>
	/// The kind of a database's file.
	/// </summary>
	public enum DatabaseFileType
	{
		Data,
		Log
	}
}
