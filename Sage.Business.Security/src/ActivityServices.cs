using System;
using System.Collections;
using System.Data;
using Sage.Business.AOF;
using Sage.Data.ELNETIA;

namespace Sage.Business.Security
{
	/// <summary>
	/// Creates, finds, saves and deletes the company's security activities (SEC_ACTIVITIES); the one
	/// worked on is CachedActivity. Saving or deleting drops SecurityServices' cached answers.
	/// </summary>
	public class ActivityServices
	{
		private bool _isNew;

		public ELNETIASession SessionInfo { get; set; }

		/// <summary>
		/// The caller's entity service. The activity is read and written on the session's company
		/// connection, not inside the entity service's transaction.
		/// </summary>
		public IEntityService EntityService { get; set; }

		public ActivityClass CachedActivity { get; private set; }

		/// <summary>The categories that hold the cached activity (its rows of SEC_CATEGORY_ACTIVITIES).</summary>
		public DataTable CachedActivityCategories { get; private set; }

		public void NewActivity()
		{
			CachedActivity = new ActivityClass { ActivityId = Guid.NewGuid().ToString() };
			_isNew = true;
		}

		public void GetActivityById(string activityId)
		{
			Load("ACTIVITY_ID = __key", activityId);
		}

		public void GetActivityByName(string activityName)
		{
			Load("ACTIVITY_NAME = __key", activityName);
		}

		public void SaveActivity()
		{
			Hashtable values = new Hashtable();
			values["ACTIVITY_NAME"] = CachedActivity.ActivityName;
			values["DESCRIPTION"] = CachedActivity.Description;
			values["DISPLAY_NAME"] = CachedActivity.DisplayName;
			using (SecurityData data = Open())
			{
				if (_isNew)
				{
					values["ACTIVITY_ID"] = CachedActivity.ActivityId;
					data.Write("SEC_ACTIVITIES", "", null, values, QueryType.Insert);
				}
				else
				{
					data.Write("SEC_ACTIVITIES", "ACTIVITY_ID = __key", SecurityData.Parameters("__key", CachedActivity.ActivityId), values, QueryType.Update);
				}
			}
			_isNew = false;
			SecurityServices.ForceCacheRefresh();
		}

		/// <summary>Deletes the cached activity and its grants to roles.</summary>
		public void DeleteActivity()
		{
			Hashtable key = SecurityData.Parameters("__key", CachedActivity.ActivityId);
			using (SecurityData data = Open())
			{
				data.Write("SEC_ROLE_ACTIVITIES", "ACTIVITY_ID = __key", key, null, QueryType.Delete);
				data.Write("SEC_ACTIVITIES", "ACTIVITY_ID = __key", key, null, QueryType.Delete);
			}
			CachedActivity = null;
			SecurityServices.ForceCacheRefresh();
		}

		private void Load(string filter, string key)
		{
			DataTable rows;
			using (SecurityData data = Open())
			{
				rows = data.Scan("SEC_ACTIVITIES", filter, SecurityData.Parameters("__key", key), null);
				if (rows.Rows.Count == 0)
				{
					throw new ArgumentException(string.Format("No security activity '{0}'.", key));
				}
				CachedActivityCategories = data.Scan("SEC_CATEGORY_ACTIVITIES", "ACTIVITY_ID = __key", SecurityData.Parameters("__key", rows.Rows[0]["ACTIVITY_ID"]), null);
			}
			DataRow row = rows.Rows[0];
			CachedActivity = new ActivityClass
			{
				ActivityId = Convert.ToString(row["ACTIVITY_ID"]),
				ActivityName = row["ACTIVITY_NAME"] as string,
				Description = row["DESCRIPTION"] as string,
				DisplayName = row["DISPLAY_NAME"] as string
			};
			_isNew = false;
		}

		private SecurityData Open()
		{
			return new SecurityData(SessionInfo ?? SecuritySetup.RetrieveSession());
		}
	}
}
