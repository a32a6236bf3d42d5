using System.Collections;
using System.Collections.Generic;

namespace VelreLor.AccountingCore.Interfaces
{
	/// <summary>The transactions of a Job Cost transaction file (.JCT), one record a transaction (field name to value).</summary>
	public interface IJCTransactionRepository
	{
		void Add(Hashtable transaction);

		List<Hashtable> GetBatch(string batch);

		void DeleteBatch(string batch);
	}
}
