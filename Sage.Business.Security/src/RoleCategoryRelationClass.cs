/*
 * Supplies RelationClass with role ids as parents and category ids as children, so its pair
 * lookups and additions work on role grants.
 */
namespace Sage.Business.Security
{
	/// <summary>The activity categories granted to each role (SEC_ROLE_CATEGORIES).</summary>
	public class RoleCategoryRelationClass : RelationClass
	{
		public override string ParentColumnName()
		{
			return "ROLE_ID";
		}

		public override string ChildColumnName()
		{
			return ActivityCategoryClass.ActivityCategoryIdentifier;
		}

		protected override string Entity()
		{
			// RelationClass.GetAssociations runs this entity's SelectByParent query, passing a
			// role id as @ParentId.
			return "RoleCategories";
		}
	}
}
