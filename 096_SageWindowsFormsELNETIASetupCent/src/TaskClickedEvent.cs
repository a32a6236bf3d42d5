namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>Raised when a task of the hub (or its checklist or Done link) is clicked.</summary>
	public delegate void TaskClickedEvent(object sender, SetupCentralTaskClickedEventArgs args);
}
