using System.Windows.Forms;
using Sage.AOF;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// The validation controller of a form that hosts wizards (096's Setup Central frame): the form
	/// creates one when it shows a wizard, names itself TargetForm, activates it on its shared
	/// working set and disposes it when the wizard goes. Its only caller shows no rule that it
	/// applies to the form, and no part puts anything for it into the working set, so activation
	/// does no work.
	/// </summary>
	public class ValidationControlAgent : Agent
	{
		public string InstanceName { get; set; }

		/// <summary>The form whose controls are validated.</summary>
		public Form TargetForm { get; set; }

		protected override void OnActivate()
		{
		}
	}
}
