namespace Sage.Data.ELNETIA.Interfaces
{
	/// <summary>
	/// A connection's transactional layer that caches company data takes this to drop its cache
	/// (see tsDbConnection.Transactional).
	/// </summary>
	public interface ICacheCoherencyControl
	{
		void Reset();
	}
}
