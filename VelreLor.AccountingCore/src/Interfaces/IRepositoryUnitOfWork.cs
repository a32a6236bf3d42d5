using System.Collections;

namespace VelreLor.AccountingCore.Interfaces
{
	/// <summary>
	/// Records that repositories add for one piece of work; Commit writes them all, or none when one fails.
	/// </summary>
	public interface IRepositoryUnitOfWork
	{
		void RegisterInsert(string table, Hashtable values);

		void Commit();
	}
}
