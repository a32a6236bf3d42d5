namespace Sage.Business.Reporting
{
	/// <summary>
	/// How a report names its tables: by description, "&lt;file type&gt;_&lt;file description&gt;__&lt;record type&gt;",
	/// e.g. JCM_MASTER__JOB.
	/// </summary>
	public enum DescriptionModeEnum
	{
		Description
	}
}
