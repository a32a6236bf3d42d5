using System;
using System.Collections;
using System.Data;
using Sage.Business.AOF;
using Sage.Data.ELNETIA;

namespace Sage.Business.Security
{
	/// <summary>
	/// Finds, saves and deletes the company's activity categories (SEC_ACTIVITY_CATEGORIES); the one
	/// worked on is CachedActivityCategory. Saving or deleting drops SecurityServices' cached answers.
	/// </summary>
	public class ActivityCategoryServices
	{
		public ELNETIASession SessionInfo { get; set; }

		/// <summary>
		/// The caller's entity service. The category is read and written on the session's company
		/// connection, not inside the entity service's transaction.
		/// </summary>
		public IEntityService EntityService { get; set; }

		public ActivityCategoryClass CachedActivityCategory { get; private set; }

		/// <summary>The activities in the cached category (its rows of SEC_CATEGORY_ACTIVITIES).</summary>
		public DataTable CachedCategoryActivities { get; private set; }

		public void GetActivityCategory(string activityCategoryId)
		{
			Hashtable key = SecurityData.Parameters("__key", activityCategoryId);
			using (SecurityData data = Open())
			{
				DataTable rows = data.Scan("SEC_ACTIVITY_CATEGORIES", "SASACCI = __key", key, null);
				if (rows.Rows.Count == 0)
				{
					throw new ArgumentException(string.Format("No security activity category '{0}'.", activityCategoryId));
				}
				CachedActivityCategory = new ActivityCategoryClass();
				CachedActivityCategory.LoadValues(rows.Rows[0]);
				CachedCategoryActivities = data.Scan("SEC_CATEGORY_ACTIVITIES", "SASACCI = __key", key, null);
			}
		}

		public void SaveActivityCategory()
		{
			ActivityCategoryClass category = CachedActivityCategory;
			Hashtable values = new Hashtable();
			values["ACTIVITY_CATEGORY_NAME"] = category.ActivityCategoryName;
			values["PARENT_SASACCI"] = category.ParentActivityCategoryId;
			values["DESCRIPTION"] = category.Description;
			values["DISPLAY_NAME"] = category.DisplayName;
			values["DISPLAYED"] = category.Displayed ? 1 : 0;
			values["TRACKED"] = category.Tracked ? 1 : 0;
			values["RELATIVE_ORDERING"] = category.RelativeOrdering;
			using (SecurityData data = Open())
			{
				data.Write("SEC_ACTIVITY_CATEGORIES", "SASACCI = __key", SecurityData.Parameters("__key", category.ActivityCategoryId), values, QueryType.Update);
			}
			SecurityServices.ForceCacheRefresh();
		}

		/// <summary>Deletes the cached category, its activities' places in it and its grants to roles.</summary>
		public void DeleteActivityCategory()
		{
			Hashtable key = SecurityData.Parameters("__key", CachedActivityCategory.ActivityCategoryId);
			using (SecurityData data = Open())
			{
				data.Write("SEC_CATEGORY_ACTIVITIES", "SASACCI = __key", key, null, QueryType.Delete);
				data.Write("SEC_ROLE_CATEGORIES", "SASACCI = __key", key, null, QueryType.Delete);
				data.Write("SEC_ACTIVITY_CATEGORIES", "SASACCI = __key", key, null, QueryType.Delete);
			}
			CachedActivityCategory = null;
			CachedCategoryActivities = null;
			SecurityServices.ForceCacheRefresh();
		}

		private SecurityData Open()
		{
			return new SecurityData(SessionInfo ?? SecuritySetup.RetrieveSession());
		}
	}
}
