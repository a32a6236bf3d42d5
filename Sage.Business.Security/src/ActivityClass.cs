namespace Sage.Business.Security
{
	/// <summary>An activity of the company's security data (a row of SEC_ACTIVITIES).</summary>
	public class ActivityClass
	{
		public string ActivityId { get; set; }

		public string ActivityName { get; set; }

		public string Description { get; set; }

		public string DisplayName { get; set; }
	}
}
