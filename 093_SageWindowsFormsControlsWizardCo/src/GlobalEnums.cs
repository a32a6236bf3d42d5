namespace Sage.Windows.Forms.Controls.WizardComponent
{
	/// <summary>
	/// Enumerations shared by the wizard and the hosts that configure it.
	/// </summary>
	public static class GlobalEnums
	{
		/// <summary>
		/// Whether a wizard element takes part: Enable shows it and lets the user reach it,
		/// Disable shows its link greyed and skips it, NotAvailable leaves it out of the wizard.
		/// </summary>
		public enum ActiveElementEnum
		{
			Enable = 0,
			Disable = 1,
			NotAvailable = 2,
			// The names the hosting wizards use for the same three states.
			Active = Enable,
			ActiveForFirstView = Enable,
			Disabled = Disable,
			Passive = NotAvailable
		}
	}
}
