/*
 * Queues inserts in memory and writes them in a single database transaction. RegisterInsert only
 * records a table and its values. Commit opens a connection to the data folder, runs the inserts
 * in the order they were registered, commits, then clears the queue.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using Sage.Data.ELNETIA;
using VelreLor.AccountingCore.Interfaces;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The records to add to a company's data files, written in one transaction on Commit.</summary>
	public class RepositoryUnitOfWork : IRepositoryUnitOfWork
	{
		private readonly string _dataFolder;
		private readonly List<KeyValuePair<string, Hashtable>> _inserts = new List<KeyValuePair<string, Hashtable>>();

		public RepositoryUnitOfWork(string dataFolder)
		{
			_dataFolder = dataFolder;
		}

		public void RegisterInsert(string table, Hashtable values)
		{
			_inserts.Add(new KeyValuePair<string, Hashtable>(table, values));
		}

		public void Commit()
		{
			using (tsDbConnection connection = new tsDbConnection("dbq=" + _dataFolder))
			{
				connection.Open();
				using (DbTransaction transaction = connection.BeginTransaction())
				{
					foreach (KeyValuePair<string, Hashtable> insert in _inserts)
					{
						int affected;
						connection.Transactional.ExecuteNonQuery(insert.Key, "", null, insert.Value, QueryType.Insert, out affected);
					}
					// If an insert throws, the transaction is disposed uncommitted and the queue
					// is kept, because Clear is only reached after the commit.
					transaction.Commit();
				}
			}
			_inserts.Clear();
		}
	}
}
