namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>
	/// Does not derive from EventArgs. The frame treats WizardID as the task ID.
	/// </summary>
	public sealed class WizardEventArgs
	{
		public WizardEventArgs(string wizardID)
		{
			_wizardID = wizardID;
		}

		/// <summary>
		/// The unique ID of the Wizard that has updated its state.
		/// </summary>
		public string WizardID
		{
			get {return _wizardID;}
		}

		private string _wizardID;
	}
}
