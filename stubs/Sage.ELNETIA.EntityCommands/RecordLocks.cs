// Stand-in for the record locks that the accounting modules' entity services take through the Pervasive engine,
// which is not here: a record of a company table is held by one connection (the entity service's connection
// string: company, user) until that connection releases its records of the table. The locks are kept in memory, as
// the engine keeps them for the clients of the machine.
using System;
using System.Collections.Generic;
using Sage.AOF;

namespace Sage.ELNETIA.EntityCommands
{
	internal static class RecordLocks
	{
		private static readonly Dictionary<string, string> _holders = new Dictionary<string, string>();

		/// <summary>Holds the record <paramref name="key"/> of <paramref name="table"/>; throws when another connection holds it.</summary>
		public static void Lock(WorkingSet workingSet, string table, string key)
		{
			string holder = Holder(workingSet);
			string record = Record(workingSet, table, key);
			lock (_holders)
			{
				string current;
				if (_holders.TryGetValue(record, out current) && current != holder)
					throw new InvalidOperationException(string.Format("The record {0} of {1} is in use.", key, table));
				_holders[record] = holder;
			}
		}

		/// <summary>Releases the records of <paramref name="table"/> that the working set's connection holds.</summary>
		public static void Release(WorkingSet workingSet, string table)
		{
			string holder = Holder(workingSet);
			string prefix = Record(workingSet, table, "");
			lock (_holders)
			{
				foreach (string record in new List<string>(_holders.Keys))
				{
					if (record.StartsWith(prefix, StringComparison.Ordinal) && _holders[record] == holder)
						_holders.Remove(record);
				}
			}
		}

		private static string Holder(WorkingSet workingSet)
		{
			return CompanyTables.Accessor(workingSet).Provider.ConnectionString;
		}

		private static string Record(WorkingSet workingSet, string table, string key)
		{
			System.Data.Common.DbConnectionStringBuilder connection = new System.Data.Common.DbConnectionStringBuilder();
			connection.ConnectionString = Holder(workingSet);
			return (connection.ContainsKey("dbq") ? connection["dbq"] : "") + "|" + table + "|" + key;
		}
	}
}
