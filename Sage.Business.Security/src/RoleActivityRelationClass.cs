/*
 * Gives the base relation the ROLE_ID and activity columns and the RoleActivities entity, which
 * its lookups, matching and row additions use.
 */
namespace Sage.Business.Security
{
	/// <summary>The activities granted to each role (SEC_ROLE_ACTIVITIES).</summary>
	public class RoleActivityRelationClass : RelationClass
	{
		public override string ParentColumnName()
		{
			return "ROLE_ID";
		}

		public override string ChildColumnName()
		{
			return ActivityClass.ActivityIdentifier;
		}

		protected override string Entity()
		{
			return "RoleActivities";
		}
	}
}
