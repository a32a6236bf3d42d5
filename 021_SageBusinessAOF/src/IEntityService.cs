using System.Collections;
using System.Data;
using Sage.AOF;

namespace Sage.Business.AOF
{
	/// <summary>
	/// Reads and saves entities: the data of an entity's operation set, as the 'EntityOperations'
	/// metadata describes it, in one transaction when one is begun.
	/// </summary>
	public interface IEntityService
	{
		DataSet GetEntity(string entityName, string operationSet, Hashtable parameters);
		DataSet GetEntity(string entityName, string operationSet, Hashtable parameters, WorkingSet sessionState);
		DataSet GetEntity(string entityName, string operationSet, Hashtable parameters, WorkingSet sessionState, bool readOnly, bool useLocks, bool reserved1, bool reserved2, string connectionType);
		void UpdateEntity(DataSet entity);
		void UpdateEntity(DataSet entity, Hashtable parameters, WorkingSet sessionState);
		void BeginTransaction();
		void CommitTransaction();
		void RollbackTransaction();
		bool IsInTransaction { get; }
	}
}
