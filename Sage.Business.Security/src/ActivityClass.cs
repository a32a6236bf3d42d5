using System;
using System.Data;
using Sage.Business.AOF;

namespace Sage.Business.Security
{
	/// <summary>An activity of the company's security data (a row of SEC_ACTIVITIES).</summary>
	public class ActivityClass
	{
		public const string ActivityIdentifier = "ACTIVITY_ID";
		public const string ActivityColumnName = "ACTIVITY_NAME";
		public const string AlternateActivityIdentifier = "ALTERNATE_ACTIVITY_ID";

		/// <summary>A new activity has an id of its own until LoadValues reads a stored one.</summary>
		public ActivityClass()
		{
			ActivityId = Guid.NewGuid().ToString();
		}

		public string ActivityId { get; set; }

		public string ActivityName { get; set; }

		/// <summary>The application's own key for the activity (e.g. "AP6010"); several may have none.</summary>
		public string AlternateActivityId { get; set; }

		public string Description { get; set; }

		public string DisplayName { get; set; }

		/// <summary>All activities, a table of the entity "Activities" of <paramref name="entityService"/>.</summary>
		public static DataTable GetActivities(IEntityService entityService)
		{
			return SecurityData.EntityTable(entityService, "Activities", "All", null);
		}

		public void LoadValues(DataRow row)
		{
			ActivityId = Convert.ToString(row[ActivityIdentifier]);
			ActivityName = row[ActivityColumnName] as string;
			AlternateActivityId = row[AlternateActivityIdentifier] as string;
			Description = row["DESCRIPTION"] as string;
			DisplayName = row["DISPLAY_NAME"] as string;
		}

		public void SaveValues(DataRow row)
		{
			row[ActivityIdentifier] = ActivityId;
			row[ActivityColumnName] = ActivityName;
			row[AlternateActivityIdentifier] = AlternateActivityId;
			row["DESCRIPTION"] = Description;
			row["DISPLAY_NAME"] = DisplayName;
		}
	}
}
