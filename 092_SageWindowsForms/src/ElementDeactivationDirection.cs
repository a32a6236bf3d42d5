namespace Sage.Windows.Forms
{
	/// <summary>
	/// Tells a deactivating element why it is leaving, so it can, for example, skip checks when
	/// moving back.
	/// </summary>
	public enum ElementDeactivationDirection
	{
		Next=0,
		Back=1,
		Closing=2,
		// The names the wizard and its pages use for the same three directions.
		Forward=Next,
		Backward=Back,
		FinalDeactivation=Closing
	}
}
