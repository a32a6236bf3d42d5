namespace Sage.Windows.Forms.SyncfusionExtensions
{
	/// <summary>
	/// Where an export of grid data goes, and whether Excel opens it afterwards.
	/// </summary>
	public class ExportSettings
	{
		public string ExportFolder { get; set; }
		public bool OpenInExcel { get; set; }
	}
}
