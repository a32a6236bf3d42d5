namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>Raised by a wizard when it closes or finishes; the arguments name its task.</summary>
	public delegate void WizardEvent(object sender, WizardEventArgs args);
}
