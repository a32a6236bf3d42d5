namespace Sage.Logging.Internal.DetailsInformationSettings
{
	/// <summary>
	/// Where the details of log entries are kept: one "&lt;log id&gt;.eled" file each, in the global
	/// pvdata folder of the application data (beside master_qlm\attachedfiles).
	/// </summary>
	public static class DetailsInformation
	{
		public const string DetailsFolder = "tspath://accounting.applicationdata/pvdata/master_qlm/details";
	}
}
