namespace Sage.Windows.Forms.Controls.WizardComponent
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using Syncfusion.Windows.Forms;

	/// <summary>
	/// Summary description for WizardContentHost.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public sealed class WizardContentHost : UserControl
	{
		#region Delegates
		public event ControlDeactivatingEventHandler ControlDeactivating;

		#endregion

		#region Private Members
		
		// ui components 
		private System.Windows.Forms.Panel	pnlTopEdgeSpacing;
		private System.Windows.Forms.Panel	pnlBottomEdgeSpacing;
		private System.Windows.Forms.Panel	pnlLeftEdgeSpacing;
		private System.Windows.Forms.Panel	pnlRightEdgeSpacing;
		private System.Windows.Forms.Panel pnlContentPage;
		
		// other members
		private System.ComponentModel.Container components = null;
		#endregion

		/// <summary>
		/// Initializes an instance of the class
		/// </summary>
		public WizardContentHost()
		{
			InitializeComponent();
		}
		public event System.Windows.Forms.HelpEventHandler HelpRequestedEvent = null;

		// Public Methods
		
		/// <summary>
		/// Adds passed in user controls to the content area
		/// </summary>
		/// <param name="ctrl">UserControl to be added</param>
		/// <param name="bPrepareForPreview">flag specifying whether controls should be read only</param>
		internal void AddControls(UserControl ctrl, bool bPrepareForPreview) 
		{
			// Pages start hidden; showing one later fires OnCtrlVisibleChanged, which docks and
			// focuses it.
			ctrl.Visible = false;
			
			// No need to set this code in IElement implementations because AutoScroll is set for 
			// ContentPages.
			ctrl.AutoScroll = true;
			
			// This will add to user control to this control as
			// it the case of any other container class
			this.pnlContentPage.Controls.Add(ctrl);

			// Handlers added here are removed in Dispose through UnRegisterEvents, so each added
			// page must be a UserControl.
			RegisterEvents(ctrl);
			
			if(bPrepareForPreview == true)
			{
				PrepareForPreviewMode(ctrl);
			}			
		}

		/// <summary>
		/// Validates whether the wizard user control element can be deactivated
		/// </summary>
		/// <param name="refCtrl">control reference</param>
		/// <returns>returns false, if the control couldn't be deactivated</returns>
		internal bool ControlDeactivate(out Control refCtrl) 
		{
			refCtrl = null;

			// iterate controls to determine the visible control
			for(int i = 0, count = pnlContentPage.Controls.Count; i < count; i++) 
			{
				Control ctrl = pnlContentPage.Controls[i];
				// Only the first visible UserControl is treated as the active page; later ones are
				// not checked.
				if(ctrl != null && ctrl is UserControl && ctrl.Visible) 
				{
					if(ControlDeactivating != null)
					{
						// Fire the ControlDeactivating event
						CancelEventArgs cea = new CancelEventArgs(false);
						// Any subscriber may veto by setting Cancel, which leaves refCtrl null and
						// keeps the page active.
						ControlDeactivating(ctrl, cea);
						if (cea.Cancel)
						{
							return false;
						}							
					}
						

					refCtrl = ctrl;
					return true;
				}
			}
			// With no visible page, deactivation always succeeds and refCtrl stays null.
			return true;
		}

		// Private Methods
		/// <summary>
		/// Register control events
		/// <param name="ctrl">control</param>
		/// </summary>
		private void RegisterEvents(UserControl ctrl) 
		{
			ctrl.VisibleChanged += new EventHandler(OnCtrlVisibleChanged);
		}
		
		/// <summary>
		/// Unregisters events for all the controls placed over the content host
		/// </summary>
		private void UnRegisterEvents() 
		{
			// iterate through the controls added to the content area
			foreach(UserControl ctrl in pnlContentPage.Controls)
				ctrl.VisibleChanged -= new EventHandler(OnCtrlVisibleChanged);
		}

		/// <summary>
		/// Sets preview mode for the control 
		/// </summary>
		/// <param name="ctrl">control to be made readonly</param>
		private void PrepareForPreviewMode(Control ctrl) 
		{
			// make the controls read only this method will be called recursively
			foreach (Control control in ctrl.Controls) 
			{
				// recursive call for containers, i.e. controls that contains 
				// sub controls e.g. panel, user controls
				if (control.Controls.Count > 0) 
				{
					// Containers themselves stay enabled so their children remain scrollable and
					// readable.
					PrepareForPreviewMode(control);

				} 
				else 
				{
					// panel, user controls and labels are excluded
					if (!(control is Panel || control is UserControl || control is Label)) 
					{
						RichTextBox rtb = control as RichTextBox;

						// for rich text boxes set the readonly property to true
						if(rtb != null)
						{
							// Rich text boxes stay enabled but read-only, so their text can still
							// be scrolled and selected in preview.
							rtb.ReadOnly = true;
						}
						else
						{	
							// for other controls set the enabled flag to false
							control.Enabled = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Visible changed event for user controls on content area, fills the
		/// content area with the control and scrolls the top edge into view. 
		/// </summary>
		private void OnCtrlVisibleChanged(object sender, EventArgs e) 
		{
			// Ignored while the host is hidden, so pages toggled before the host appears are
			// docked only when shown again.
			if(this.Visible)
			{
				UserControl uc = sender as UserControl;
				
				if(uc != null)
				{
					uc.Dock = DockStyle.Fill;
					uc.Focus();
					uc.Select();
				}

				// Each newly shown page starts scrolled to the top edge instead of keeping the
				// previous scroll position.
				ScrollControlIntoView(pnlTopEdgeSpacing);
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				UnRegisterEvents();
				
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlTopEdgeSpacing = new System.Windows.Forms.Panel();
			this.pnlBottomEdgeSpacing = new System.Windows.Forms.Panel();
			this.pnlLeftEdgeSpacing = new System.Windows.Forms.Panel();
			this.pnlRightEdgeSpacing = new System.Windows.Forms.Panel();
			this.pnlContentPage = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// pnlTopEdgeSpacing
			//
			this.pnlTopEdgeSpacing.BackColor = System.Drawing.Color.Transparent;
			this.pnlTopEdgeSpacing.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTopEdgeSpacing.Location = new System.Drawing.Point(0, 0);
			this.pnlTopEdgeSpacing.Name = "pnlTopEdgeSpacing";
			this.pnlTopEdgeSpacing.Size = new System.Drawing.Size(528, 24);
			this.pnlTopEdgeSpacing.TabIndex = 0;
			// 
			// pnlBottomEdgeSpacing
			// 
			this.pnlBottomEdgeSpacing.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottomEdgeSpacing.Location = new System.Drawing.Point(0, 400);
			this.pnlBottomEdgeSpacing.Name = "pnlBottomEdgeSpacing";
			this.pnlBottomEdgeSpacing.Size = new System.Drawing.Size(528, 24);
			this.pnlBottomEdgeSpacing.TabIndex = 1;
			// 
			// pnlLeftEdgeSpacing
			// 
			this.pnlLeftEdgeSpacing.BackColor = System.Drawing.Color.Transparent;
			this.pnlLeftEdgeSpacing.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlLeftEdgeSpacing.Location = new System.Drawing.Point(0, 24);
			this.pnlLeftEdgeSpacing.Name = "pnlLeftEdgeSpacing";
			this.pnlLeftEdgeSpacing.Size = new System.Drawing.Size(24, 376);
			this.pnlLeftEdgeSpacing.TabIndex = 2;
			// 
			// pnlRightEdgeSpacing
			// 
			this.pnlRightEdgeSpacing.BackColor = System.Drawing.Color.Transparent;
			this.pnlRightEdgeSpacing.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlRightEdgeSpacing.Location = new System.Drawing.Point(504, 24);
			this.pnlRightEdgeSpacing.Name = "pnlRightEdgeSpacing";
			this.pnlRightEdgeSpacing.Size = new System.Drawing.Size(24, 376);
			this.pnlRightEdgeSpacing.TabIndex = 3;			// 
			// pnlContentPage

			// 
			this.pnlContentPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlContentPage.Location = new System.Drawing.Point(24, 24);
			this.pnlContentPage.Name = "pnlContentPage";
			this.pnlContentPage.Size = new System.Drawing.Size(480, 376);
			this.pnlContentPage.TabIndex = 4;
			// 
			// WizardContentHost
			// 
			this.Controls.Add(this.pnlContentPage);
			this.Controls.Add(this.pnlRightEdgeSpacing);
			this.Controls.Add(this.pnlLeftEdgeSpacing);
			this.Controls.Add(this.pnlBottomEdgeSpacing);
			this.Controls.Add(this.pnlTopEdgeSpacing);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "WizardContentHost";
			this.Size = new System.Drawing.Size(528, 424);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.This_OnHelpRequested);
			this.ResumeLayout(false);

		}
		#endregion

		#region Help Methods
	
		/// <summary>
		/// Hook into the HelpRequested event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="hlpevent"></param>
		private void This_OnHelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			if(this.HelpRequestedEvent != null)
			{
				//Notify the WizardControl
				this.HelpRequestedEvent(sender, hlpevent);
				
				// Marked handled only when someone listens, so unhandled requests still bubble to
				// the parent form.
				hlpevent.Handled = true;
				return;
			}
				
		}
		#endregion
	}
}
