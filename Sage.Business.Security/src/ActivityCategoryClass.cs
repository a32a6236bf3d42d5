using System;
using System.Data;
using Sage.Business.AOF;

namespace Sage.Business.Security
{
	/// <summary>
	/// An activity category of the company's security data (a row of SEC_ACTIVITY_CATEGORIES): a node of
	/// the category tree, under its parent, with left and right numbers that enclose those of the
	/// categories below it.
	/// </summary>
	public class ActivityCategoryClass
	{
		public const string ActivityCategoryIdentifier = "SASACCI";
		public const string ActivityCategoryNameColumn = "ACTIVITY_CATEGORY_NAME";
		public const string ParentActivityCategoryIdentifier = "PARENT_SASACCI";
		public const string LeftNumColumnName = "LEFT_NUMBER";
		public const string RightNumColumnName = "RIGHT_NUMBER";

		private const string Entity = "ActivityCategories";

		/// <summary>A new category has an id of its own until LoadValues reads a stored one.</summary>
		public ActivityCategoryClass()
		{
			ActivityCategoryId = Guid.NewGuid().ToString();
			Displayed = true;
		}

		public string ActivityCategoryId { get; set; }

		public string ActivityCategoryName { get; set; }

		public string ParentActivityCategoryId { get; set; }

		public string Description { get; set; }

		public string DisplayName { get; set; }

		public bool Displayed { get; set; }

		public bool Tracked { get; set; }

		/// <summary>The category's place among those under its parent.</summary>
		public short RelativeOrdering { get; set; }

		public int LeftNumber { get; set; }

		public int RightNumber { get; set; }

		/// <summary>All categories, a table of the entity "ActivityCategories" of <paramref name="entityService"/>.</summary>
		public static DataTable GetActivityCategories(IEntityService entityService)
		{
			return SecurityData.EntityTable(entityService, Entity, "All", null);
		}

		/// <summary>The id of the category of that name; empty when there is none.</summary>
		public static string GetIdFromName(IEntityService entityService, string name)
		{
			DataTable categories = SecurityData.EntityTable(entityService, Entity, "SelectByName", SecurityData.Parameters("@Name", name));
			return categories.Rows.Count == 0 ? "" : Convert.ToString(categories.Rows[0][ActivityCategoryIdentifier]);
		}

		/// <summary>The categories right under <paramref name="parentId"/>.</summary>
		public static DataTable GetAllSubCategories(IEntityService entityService, string parentId)
		{
			return SecurityData.EntityTable(entityService, Entity, "SelectByParent", SecurityData.Parameters("@ParentId", parentId));
		}

		/// <summary>
		/// Numbers the tree from the category <paramref name="categoryId"/> down, in each parent's relative
		/// order: a category takes the number after <paramref name="leftNumber"/> as its left number and,
		/// after all those below it, the next as its right; <paramref name="leftNumber"/> ends on the
		/// last number given. Saves the numbers through <paramref name="entityService"/>.
		/// </summary>
		public static void RecomputeLeftRightSetNumbers(IEntityService entityService, string categoryId, ref int leftNumber)
		{
			DataTable categories = GetActivityCategories(entityService);
			DataRow[] top = categories.Select(ActivityCategoryIdentifier + " = '" + categoryId.Replace("'", "''") + "'");
			if (top.Length == 0)
				return;
			Number(categories, top[0], ref leftNumber);
			entityService.UpdateEntity(categories.DataSet);
		}

		private static void Number(DataTable categories, DataRow category, ref int number)
		{
			category[LeftNumColumnName] = ++number;
			string id = Convert.ToString(category[ActivityCategoryIdentifier]).Replace("'", "''");
			foreach (DataRow child in categories.Select(ParentActivityCategoryIdentifier + " = '" + id + "'", "RELATIVE_ORDERING, " + ActivityCategoryNameColumn))
				Number(categories, child, ref number);
			category[RightNumColumnName] = ++number;
		}

		public void LoadValues(DataRow row)
		{
			ActivityCategoryId = Convert.ToString(row[ActivityCategoryIdentifier]);
			ActivityCategoryName = row[ActivityCategoryNameColumn] as string;
			ParentActivityCategoryId = row[ParentActivityCategoryIdentifier] as string;
			Description = row["DESCRIPTION"] as string;
			DisplayName = row["DISPLAY_NAME"] as string;
			Displayed = Convert.ToInt32(row["DISPLAYED"]) != 0;
			Tracked = Convert.ToInt32(row["TRACKED"]) != 0;
			RelativeOrdering = Convert.ToInt16(row["RELATIVE_ORDERING"]);
			LeftNumber = row.IsNull(LeftNumColumnName) ? 0 : Convert.ToInt32(row[LeftNumColumnName]);
			RightNumber = row.IsNull(RightNumColumnName) ? 0 : Convert.ToInt32(row[RightNumColumnName]);
		}

		public void SaveValues(DataRow row)
		{
			row[ActivityCategoryIdentifier] = ActivityCategoryId;
			row[ActivityCategoryNameColumn] = ActivityCategoryName;
			row[ParentActivityCategoryIdentifier] = ParentActivityCategoryId;
			row["DESCRIPTION"] = Description;
			row["DISPLAY_NAME"] = DisplayName;
			row["DISPLAYED"] = Displayed ? 1 : 0;
			row["TRACKED"] = Tracked ? 1 : 0;
			row["RELATIVE_ORDERING"] = RelativeOrdering;
			row[LeftNumColumnName] = LeftNumber;
			row[RightNumColumnName] = RightNumber;
		}
	}
}
