using System.ComponentModel;
using System.Windows.Forms;
using Sage.AOF;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral.WizardPages
{
	/// <summary>
	/// Summary description for CompletionPage.
	/// </summary>	
	public class SetupCentralCompletionPage : System.Windows.Forms.UserControl, IElement
	{
		/// <summary>
		/// Description is plain storage: nothing in this class reads or sets it apart from the
		/// property.
		/// </summary>
		string _sDescription;
		object _oWorkingSetReference;
		private bool _bIsDirty;
		private bool _bWasActivatedOnce;

		private System.ComponentModel.Container components = null;

		public SetupCentralCompletionPage( object oWorkingSet)
		{
			// This call is required by the Windows.Forms Designer.
			WorkingSetReferenceAsObject = oWorkingSet;
			// The working set is stored before the designer setup runs, so it is already present
			// when that setup does its work.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		public string Description
		{
			get
			{
				return _sDescription;
			} 
			set
			{
				_sDescription = value;
			}
		}


		#region IElement Members

		public bool IsDisplayElement
		{
			get
			{
				return true;
			}
		}

		public bool WasActivatedOnce
		{
			get
			{
				return _bWasActivatedOnce;
			}
			set
			{
				_bWasActivatedOnce = value;
			}
		}

		/// <summary>
		/// Always returns true, so the user can leave this page in either direction.
		/// </summary>
		public bool Deactivate( ElementDeactivationDirection eDirection)
		{
			return true;
		}

		/// <summary>
		/// Only makes the page visible; there is no data to load or check.
		/// </summary>
		public bool Activate()
		{
			this.Visible = true;
			return true;
		}

		public object WorkingSetReferenceAsObject
		{
			get
			{
				return _oWorkingSetReference;
			}
			set
			{
				_oWorkingSetReference = value;
			}
		}

		/// <summary>
		/// The one-time and final hooks have no work here and always return true, so they never
		/// block the wizard.
		/// </summary>
		public bool OneTimeInitialization()
		{
			return true;
		}

		public bool OneTimePreActivate()
		{
			return true;
		}

		public bool FinalDeactivate()
		{
			return true;
		}

		/// <summary>
		/// IsDirty only changes when a caller sets it; nothing in this page marks itself dirty.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return _bIsDirty;
			}
			set
			{
				_bIsDirty = value;
			}
		}
		#endregion	
	}
}//end namespace Sage.Windows.Forms.ELNETIA.SetupCentral.WizardPages
