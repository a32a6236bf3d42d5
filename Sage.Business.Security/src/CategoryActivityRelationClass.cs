using System.Data;
using Sage.Business.AOF;

namespace Sage.Business.Security
{
	/// <summary>The activities in each activity category (SEC_CATEGORY_ACTIVITIES).</summary>
	public class CategoryActivityRelationClass : RelationClass
	{
		/// <summary>All the pairs, a table of the entity "CategoryActivities" of <paramref name="entityService"/>.</summary>
		public static DataTable GetAssociations(IEntityService entityService)
		{
			return SecurityData.EntityTable(entityService, "CategoryActivities", "All", null);
		}

		public override string ParentColumnName()
		{
			return ActivityCategoryClass.ActivityCategoryIdentifier;
		}

		public override string ChildColumnName()
		{
			return ActivityClass.ActivityIdentifier;
		}

		protected override string Entity()
		{
			return "CategoryActivities";
		}
	}
}
