namespace Sage.Windows.Forms.DataMaintenanceControl
{
	/// <summary>A place the user can navigate back to: its breadcrumb text and what it stands for (a DMCJump).</summary>
	public class NavigationObject
	{
		public string DisplayText { get; set; }

		public object ReferenceObject { get; set; }
	}
}
