using System.Collections;
using System.Data;
using Sage.AOF;

namespace Sage.Business.AOF
{
	/// <summary>
	/// Builds the data of an entity operation in code. The entity service creates the builder that
	/// the 'EntityOperations' metadata names for an entity and operation set, and returns its DataSet.
	/// </summary>
	public interface IEntityBuilder
	{
		DataSet BuildEntityData(IEntityService entityService, string entityName, string operationSet, Hashtable parameters, WorkingSet sessionState, bool readOnly, bool useLocks);
	}
}
