namespace Sage.Data.ELNETIA.Transactional
{
	/// <summary>How a data folder's files are opened.</summary>
	public enum CursorMode
	{
		ReadWrite = 0,
		ReadOnly,
	}
}
