using System;
using System.Data;
using Sage.Business.AOF;

namespace Sage.Business.Security
{
	/// <summary>
	/// A relation of the company's security data: a table of (parent id, child id) pairs, read and
	/// saved as an entity of the entity service.
	/// </summary>
	public abstract class RelationClass
	{
		private IEntityService _entityService;

		public abstract string ParentColumnName();

		public abstract string ChildColumnName();

		public void SetEntityService(IEntityService entityService)
		{
			_entityService = entityService;
		}

		/// <summary>The pairs of the parent <paramref name="parentId"/>.</summary>
		public DataTable GetAssociations(string parentId)
		{
			return SecurityData.EntityTable(_entityService, Entity(), "SelectByParent", SecurityData.Parameters("@ParentId", parentId));
		}

		public bool AssociationExists(string parentId, string childId, DataTable associations)
		{
			foreach (DataRow row in associations.Rows)
			{
				if (row.RowState != DataRowState.Deleted
					&& string.Equals(Convert.ToString(row[ParentColumnName()]), parentId, StringComparison.OrdinalIgnoreCase)
					&& string.Equals(Convert.ToString(row[ChildColumnName()]), childId, StringComparison.OrdinalIgnoreCase))
					return true;
			}
			return false;
		}

		public void AddAssociation(string parentId, string childId, DataTable associations)
		{
			DataRow row = associations.NewRow();
			row[ParentColumnName()] = parentId;
			row[ChildColumnName()] = childId;
			associations.Rows.Add(row);
		}

		/// <summary>The entity of the relation in the entity service's metadata.</summary>
		protected abstract string Entity();
	}
}
