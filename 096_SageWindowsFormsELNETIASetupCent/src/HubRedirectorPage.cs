using System.Windows.Forms;
using System.ComponentModel;
using Sage.Windows.Forms.ELNETIA.Shared;
using Sage.Business.ELNETIA.SetupCentral;


namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>
	/// Wizard page with no controls of its own; it only creates the designer container so Dispose
	/// has something to release.
	/// </summary>
	public class HubRedirectorPage : UIElementsBase
	{
		#region constructors and destructors

		public HubRedirectorPage(object oWorkingSet): base(oWorkingSet)
		{	InitializeComponent();		
		}

		#endregion //constructors and destructors

		#region standard code
		
		/// <summary>	Required designer variable.		</summary>
		private System.ComponentModel.Container components = null;

		#region dispose

		/// <summary>   Release any resources being used.	</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
					components.Dispose();
			}

			// Always call the base so the rest of the control tree is released even when
			// components is null.
			base.Dispose(disposing);
		}

		#endregion //dispose

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion //Component Designer generated code
		#endregion //standard code
		
	}
}
