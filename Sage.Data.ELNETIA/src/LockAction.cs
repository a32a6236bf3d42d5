namespace Sage.Data.ELNETIA
{
	/// <summary>
	/// The lock a scan takes on the rows it reads. The stored procedures spell the no-lock read
	/// both ways (None and NOLOCK).
	/// </summary>
	public enum LockAction
	{
		None = 0,
		NOLOCK = None,
	}
}
