using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.Windows.Forms.Controls.WizardComponent
{
	/// <summary>
	/// Summary description for WizardCommandButtonsFrame.
	/// </summary>
	[DesignTimeVisible(false), ToolboxItem(false)]
	public class WizardCommandButtonsFrame : System.Windows.Forms.UserControl
	{
		#region Variable Declarations

		/// <summary>
		/// Panels dock Right in reverse add order, giving from left: Back, Next, Finish, Finish
		/// Later, Close, Cancel, Help. With 26 of right padding on an 819 frame, Help's 82-wide
		/// panel spans 711 to 793. Hiding a panel closes its gap.
		/// </summary>
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnBack;
		private System.Windows.Forms.Button btnFinishLater;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnFinish;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Panel pnlHelp;
		private System.Windows.Forms.Panel pnlFinish;
		private System.Windows.Forms.Panel pnlCancel;
		private System.Windows.Forms.Panel pnlFinishLater;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Panel pnlClose;
		private System.Windows.Forms.Panel pnlNext;
		private System.Windows.Forms.Panel pnlBack;
		/// <summary>
		/// Each 7-wide spacer docks left of its 75-wide button, making an 82-wide panel. Back and
		/// Next have no spacer, so those two buttons touch.
		/// </summary>
		private System.Windows.Forms.Panel pnlFinishSpacer;
		private System.Windows.Forms.Panel pnlHelpSpacer;
		private System.Windows.Forms.Panel pnlCancelSpacer;
		private System.Windows.Forms.Panel pnlCloseSpacer;
		private System.Windows.Forms.Panel pnlFinishLaterSpacer;

		private System.ComponentModel.Container components;

		public event WizardCommandButtonsEventHandler BackButtonClickEvent;
		public event WizardCommandButtonsEventHandler NextButtonClickEvent;
		public event WizardCommandButtonsCancelEventHandler FinishLaterButtonClickEvent;
		public event WizardCommandButtonsCancelEventHandler FinishButtonClickEvent;
		public event WizardCommandButtonsCancelEventHandler CloseButtonClickEvent;
		public event WizardCommandButtonsCancelEventHandler CancelButtonClickEvent;
		public event WizardCommandButtonsEventHandler HelpButtonClickEvent;
		public event System.Windows.Forms.HelpEventHandler HelpRequestedEvent;

		#endregion

		#region Construction

		public WizardCommandButtonsFrame()
		{
			// Initial state: Finish is disabled, and Help and Close are hidden. The host must
			// enable or show them.
			InitializeComponent();
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Sets the flat button style for all command buttons.
		/// </summary>
		/// <param name="style"></param>
		public void SetButtonFlatStyle(FlatStyle style)
		{
			// Walks every child of the frame, so buttons nested inside the container panels are
			// reached.
			foreach (Control ctrl in Controls)
			{
				SetButtonFlatStyle(ctrl, style);
			}
		}

		/// <summary>
		/// Simulates a "Click" to the Finish button if it is available.
		/// </summary>
		/// <param name="e"></param>
		public void SimulateClickFinish(CancelEventArgs e)
		{
			// Cancels without raising FinishButtonClickEvent when the button is hidden (directly
			// or through its panel) or cannot take focus. The Finish panel starts disabled, so
			// this cancels until the host enables it. A null e is replaced, so the caller then
			// cannot read the outcome.
			SimulateClickButton(btnFinish, FinishButtonClickEvent, e);
		} // SimulateClickFinish
		
		/// <summary>
		/// Simulates a "Click" to the Finish Later button if it is available.
		/// </summary>
		/// <param name="e"></param>
		public void SimulateClickFinishLater(CancelEventArgs e)
		{
			// Same rules as SimulateClickFinish. The handler gets the caller's args, so a Cancel
			// it sets is visible to the caller afterwards.
			SimulateClickButton(btnFinishLater, FinishLaterButtonClickEvent, e);
		} // SimulateClickFinishLater

		/// <summary>
		/// Simulates a "Click" to the Cancel button if it is available.
		/// </summary>
		/// <param name="e"></param>
		public void SimulateClickCancel(CancelEventArgs e)
		{
			// Same rules as SimulateClickFinish, for the Cancel button.
			SimulateClickButton(btnCancel, CancelButtonClickEvent, e);
		} // SimulateClickCancel
		
		/// <summary>
		/// Simulates a "Click" to the Close button if it is available.
		/// </summary>
		/// <param name="e"></param>
		public void SimulateClickClose(CancelEventArgs e)
		{
			// Same rules as SimulateClickFinish. The Close panel starts hidden, so this cancels
			// until the host shows it.
			SimulateClickButton(btnClose, CloseButtonClickEvent, e);
		} // SimulateClickClose
		
		#endregion

		#region Properties

		/// <summary>
		/// BackButtonContainer is the panel holding the Back button
		/// </summary>
		public Panel BackButtonContainer
		{
			// Hiding or disabling this panel also affects the button, and that state is what the
			// simulated clicks check.
			get { return pnlBack; }
		}

		/// <summary>
		/// NextButtonContainer is the panel holding the Next button
		/// </summary>
		public Panel NextButtonContainer
		{
			get { return pnlNext; }
		}

		/// <summary>
		/// FinishLaterButtonContainer is the panel holding the Finish Later button
		/// </summary>
		public Panel FinishLaterButtonContainer
		{
			get { return pnlFinishLater; }
		}

		/// <summary>
		/// FinishButtonContainer is the panel holding the Finish button
		/// </summary>
		public Panel FinishButtonContainer
		{
			get { return pnlFinish; }
		}

		/// <summary>
		/// CancelButtonContainer is the panel holding the Cancel button
		/// </summary>
		public Panel CancelButtonContainer
		{
			get { return pnlCancel; }
		}

		/// <summary>
		/// Returns the Cancel button control
		/// </summary>
		public Button CancelButton
		{
			get
			{
				if (pnlCancel.Controls.Count > 0)
				{
					// Relies on the button being added to the panel before its spacer, so it sits
					// at index 0. If the child order changes, this yields the spacer cast to null.
					return pnlCancel.Controls[0] as Button;
				}
				return null;
			}
		}

		/// <summary>
		/// Return the Next button control
		/// </summary>
		public Button NextButton
		{
			get
			{
				// The Next panel holds only the button, with no spacer.
				if (pnlNext.Controls.Count > 0)
				{
					return pnlNext.Controls[0] as Button;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns the Finish button control
		/// </summary>
		public Button FinishButton
		{
			get
			{
				if (pnlFinish.Controls.Count > 0)
				{
					return pnlFinish.Controls[0] as Button;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns the FinishLater button control
		/// </summary>
		public Button FinishLaterButton
		{
			get
			{
				if (pnlFinishLater.Controls.Count > 0)
				{
					return pnlFinishLater.Controls[0] as Button;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns the Back button control
		/// </summary>
		public Button BackButton
		{
			get
			{
				if (pnlBack.Controls.Count > 0)
				{
					return pnlBack.Controls[0] as Button;
				}
				return null;
			}
		}

		/// <summary>
		/// gets CloseButtonContainer panel
		/// </summary>
		public Panel CloseButtonContainer
		{
			get { return pnlClose; }
		}

		/// <summary>
		/// gets the HelpButtonContainer panel
		/// </summary>
		public Panel HelpButtonContainer
		{
			get { return pnlHelp; }
		}

		/// <summary>
		/// This property exposes to the user the ability to change the inner text of the Back button
		/// </summary>
		public string AlternateTextForBackButton
		{
			get { return btnBack.Text; }
			// The default texts carry '&' mnemonics, such as "&Back" for Alt+B. New text without
			// '&' loses the access key.
			set { btnBack.Text = value; }
		}

		/// <summary>
		/// This property exposes to the user the ability to change the inner text of the Next button
		/// </summary>
		public string AlternateTextForNextButton
		{
			get { return btnNext.Text; }
			set { btnNext.Text = value; }
		}

		/// <summary>
		/// This property exposes to the user the ability to change the inner text of the Finish button
		/// </summary>
		public string AlternateTextForFinishButton
		{
			get { return btnFinish.Text; }
			set { btnFinish.Text = value; }

		}

		/// <summary>
		/// This property exposes to the user the ability to change the inner text of the FinishLater button
		/// </summary>
		public string AlternateTextForFinishLaterButton
		{
			get { return btnFinishLater.Text; }
			set { btnFinishLater.Text = value; }

		}

		/// <summary>
		/// This property exposes to the user the ability to change the inner text of the Close button
		/// </summary>
		public string AlternateTextForCloseButton
		{
			get { return btnClose.Text; }
			set	{ btnClose.Text = value; }
		}

		/// <summary>
		/// This property exposes to the user the ability to change the inner text of the Cancel button
		/// </summary>
		public string AlternateTextForCancelButton
		{
			get { return btnCancel.Text; }
			set { btnCancel.Text = value; }
		}

		/// <summary>
		/// This property exposes the ability to change the inner text of the Help button
		/// </summary>
		public string AlternateTextForHelpButton
		{
			get { return btnHelp.Text; }
			set { btnHelp.Text = value; }
		}

		#endregion

		#region Button Handling

		/// <summary>
		/// Transfers "Back" button click to master control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClick_btnBack(object sender, System.EventArgs e)
		{
			// Sender is the clicked button, and the original EventArgs are passed through
			// unchanged.
			if (this.BackButtonClickEvent != null)
				this.BackButtonClickEvent(sender, e);
		}
		
		
		/// <summary>
		/// Transfers "Next" button click to master control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClick_btnNext(object sender, System.EventArgs e)
		{
			if (this.NextButtonClickEvent != null)
				this.NextButtonClickEvent(sender, e);
		}

		
		/// <summary>
		/// Transfers "Close" button click to master control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClick_btnClose(object sender, System.EventArgs e)
		{
			if (this.CloseButtonClickEvent != null)
			{
				// Fresh args on every real click. Any Cancel a handler sets is not read back here.
				System.ComponentModel.CancelEventArgs cancelEventArgs = new CancelEventArgs(false);
				this.CloseButtonClickEvent(sender, cancelEventArgs);
			}
		}

		/// <summary>
		/// Transfers "Finish Later" button click to master control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClick_btnFinishLater(object sender, System.EventArgs e)
		{
			if (this.FinishLaterButtonClickEvent != null)
			{
				System.ComponentModel.CancelEventArgs cancelEventArgs = new CancelEventArgs(false);
				this.FinishLaterButtonClickEvent(sender, cancelEventArgs);
			}
		}
		
		
		/// <summary>
		/// Transfers "Cancel" button click to master control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClick_btnCancel(object sender, System.EventArgs e)
		{
			if (this.CancelButtonClickEvent != null)
			{
				System.ComponentModel.CancelEventArgs cancelEventArgs = new CancelEventArgs(false);
				this.CancelButtonClickEvent(sender, cancelEventArgs);
			}
		}
		

		/// <summary>
		/// Transfers "Finish" button click to master control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClick_btnFinish(object sender, System.EventArgs e)
		{
			if (this.FinishButtonClickEvent != null)
			{
				System.ComponentModel.CancelEventArgs cancelEventArgs = new CancelEventArgs(false);
				this.FinishButtonClickEvent(sender, cancelEventArgs);
			}
		}
		
		
		/// <summary>
		/// Transfers "Help" button click to master control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClick_btnHelp(object sender, System.EventArgs e)
		{
			if (this.HelpButtonClickEvent != null)
				this.HelpButtonClickEvent(sender, e);
		}

		/// <summary>
		/// Event handler for HelpRequestedEvent
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="hlpevent"></param>
		private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
		{
			if (this.HelpRequestedEvent != null)
			{
				this.HelpRequestedEvent(sender, hlpevent);
				// Marked handled only when someone subscribes. Otherwise Windows Forms passes the
				// request on to the parent control.
				hlpevent.Handled = true;
			}
		}

		#endregion

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base is disposed even when disposing is false.
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnNext = new System.Windows.Forms.Button();
			this.btnBack = new System.Windows.Forms.Button();
			this.btnFinishLater = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnFinish = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.pnlHelp = new System.Windows.Forms.Panel();
			this.pnlHelpSpacer = new System.Windows.Forms.Panel();
			this.pnlFinish = new System.Windows.Forms.Panel();
			this.pnlFinishSpacer = new System.Windows.Forms.Panel();
			this.pnlCancel = new System.Windows.Forms.Panel();
			this.pnlCancelSpacer = new System.Windows.Forms.Panel();
			this.pnlFinishLater = new System.Windows.Forms.Panel();
			this.pnlFinishLaterSpacer = new System.Windows.Forms.Panel();
			this.pnlClose = new System.Windows.Forms.Panel();
			this.btnClose = new System.Windows.Forms.Button();
			this.pnlCloseSpacer = new System.Windows.Forms.Panel();
			this.pnlNext = new System.Windows.Forms.Panel();
			this.pnlBack = new System.Windows.Forms.Panel();
			this.pnlHelp.SuspendLayout();
			this.pnlFinish.SuspendLayout();
			this.pnlCancel.SuspendLayout();
			this.pnlFinishLater.SuspendLayout();
			this.pnlClose.SuspendLayout();
			this.pnlNext.SuspendLayout();
			this.pnlBack.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnNext
			// 
			this.btnNext.Dock = System.Windows.Forms.DockStyle.Top;
			this.btnNext.Location = new System.Drawing.Point(0, 12);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(75, 23);
			this.btnNext.TabIndex = 4;
			this.btnNext.Text = "&Next";
			this.btnNext.Click += new System.EventHandler(this.OnClick_btnNext);
			// 
			// btnBack
			// 
			this.btnBack.Dock = System.Windows.Forms.DockStyle.Top;
			this.btnBack.Location = new System.Drawing.Point(0, 12);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(75, 23);
			this.btnBack.TabIndex = 2;
			this.btnBack.Text = "&Back";
			this.btnBack.Click += new System.EventHandler(this.OnClick_btnBack);
			// 
			// btnFinishLater
			// 
			this.btnFinishLater.Dock = System.Windows.Forms.DockStyle.Top;
			this.btnFinishLater.Location = new System.Drawing.Point(7, 12);
			this.btnFinishLater.Name = "btnFinishLater";
			this.btnFinishLater.Size = new System.Drawing.Size(75, 23);
			this.btnFinishLater.TabIndex = 9;
			this.btnFinishLater.Text = "Finish &Later";
			this.btnFinishLater.Click += new System.EventHandler(this.OnClick_btnFinishLater);
			// 
			// btnCancel
			// 
			this.btnCancel.Dock = System.Windows.Forms.DockStyle.Top;
			this.btnCancel.Location = new System.Drawing.Point(7, 12);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 15;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.OnClick_btnCancel);
			// 
			// btnFinish
			// 
			this.btnFinish.Dock = System.Windows.Forms.DockStyle.Top;
			this.btnFinish.Location = new System.Drawing.Point(7, 12);
			this.btnFinish.Name = "btnFinish";
			this.btnFinish.Size = new System.Drawing.Size(75, 23);
			this.btnFinish.TabIndex = 7;
			this.btnFinish.Text = "F&inish";
			this.btnFinish.Click += new System.EventHandler(this.OnClick_btnFinish);
			// 
			// btnHelp
			// 
			this.btnHelp.Dock = System.Windows.Forms.DockStyle.Top;
			this.btnHelp.Location = new System.Drawing.Point(7, 12);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(75, 23);
			this.btnHelp.TabIndex = 18;
			this.btnHelp.Text = "&Help";
			this.btnHelp.Click += new System.EventHandler(this.OnClick_btnHelp);
			// 
			// pnlHelp
			// 
			this.pnlHelp.BackColor = System.Drawing.Color.Transparent;
			this.pnlHelp.Controls.Add(this.btnHelp);
			this.pnlHelp.Controls.Add(this.pnlHelpSpacer);
			this.pnlHelp.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlHelp.Location = new System.Drawing.Point(711, 0);
			this.pnlHelp.Name = "pnlHelp";
			this.pnlHelp.Padding = new System.Windows.Forms.Padding(0, 12, 0, 13);
			this.pnlHelp.Size = new System.Drawing.Size(82, 48);
			this.pnlHelp.TabIndex = 16;
			this.pnlHelp.Visible = false;
			// 
			// pnlHelpSpacer
			// 
			this.pnlHelpSpacer.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlHelpSpacer.Location = new System.Drawing.Point(0, 12);
			this.pnlHelpSpacer.Name = "pnlHelpSpacer";
			this.pnlHelpSpacer.Size = new System.Drawing.Size(7, 23);
			this.pnlHelpSpacer.TabIndex = 17;
			// 
			// pnlFinish
			// 
			this.pnlFinish.BackColor = System.Drawing.Color.Transparent;
			this.pnlFinish.Controls.Add(this.btnFinish);
			this.pnlFinish.Controls.Add(this.pnlFinishSpacer);
			this.pnlFinish.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlFinish.Enabled = false;
			this.pnlFinish.Location = new System.Drawing.Point(383, 0);
			this.pnlFinish.Name = "pnlFinish";
			this.pnlFinish.Padding = new System.Windows.Forms.Padding(0, 12, 0, 13);
			this.pnlFinish.Size = new System.Drawing.Size(82, 48);
			this.pnlFinish.TabIndex = 5;
			// 
			// pnlFinishSpacer
			// 
			this.pnlFinishSpacer.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlFinishSpacer.Location = new System.Drawing.Point(0, 12);
			this.pnlFinishSpacer.Name = "pnlFinishSpacer";
			this.pnlFinishSpacer.Size = new System.Drawing.Size(7, 23);
			this.pnlFinishSpacer.TabIndex = 6;
			// 
			// pnlCancel
			// 
			this.pnlCancel.BackColor = System.Drawing.Color.Transparent;
			this.pnlCancel.Controls.Add(this.btnCancel);
			this.pnlCancel.Controls.Add(this.pnlCancelSpacer);
			this.pnlCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlCancel.Location = new System.Drawing.Point(629, 0);
			this.pnlCancel.Name = "pnlCancel";
			this.pnlCancel.Padding = new System.Windows.Forms.Padding(0, 12, 0, 13);
			this.pnlCancel.Size = new System.Drawing.Size(82, 48);
			this.pnlCancel.TabIndex = 13;
			// 
			// pnlCancelSpacer
			// 
			this.pnlCancelSpacer.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlCancelSpacer.Location = new System.Drawing.Point(0, 12);
			this.pnlCancelSpacer.Name = "pnlCancelSpacer";
			this.pnlCancelSpacer.Size = new System.Drawing.Size(7, 23);
			this.pnlCancelSpacer.TabIndex = 14;
			// 
			// pnlFinishLater
			// 
			this.pnlFinishLater.BackColor = System.Drawing.Color.Transparent;
			this.pnlFinishLater.Controls.Add(this.btnFinishLater);
			this.pnlFinishLater.Controls.Add(this.pnlFinishLaterSpacer);
			this.pnlFinishLater.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlFinishLater.Location = new System.Drawing.Point(465, 0);
			this.pnlFinishLater.Name = "pnlFinishLater";
			this.pnlFinishLater.Padding = new System.Windows.Forms.Padding(0, 12, 0, 13);
			this.pnlFinishLater.Size = new System.Drawing.Size(82, 48);
			this.pnlFinishLater.TabIndex = 8;
			// 
			// pnlFinishLaterSpacer
			// 
			this.pnlFinishLaterSpacer.BackColor = System.Drawing.Color.Transparent;
			this.pnlFinishLaterSpacer.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlFinishLaterSpacer.Location = new System.Drawing.Point(0, 12);
			this.pnlFinishLaterSpacer.Name = "pnlFinishLaterSpacer";
			this.pnlFinishLaterSpacer.Padding = new System.Windows.Forms.Padding(0, 12, 0, 13);
			this.pnlFinishLaterSpacer.Size = new System.Drawing.Size(7, 23);
			this.pnlFinishLaterSpacer.TabIndex = 17;
			// 
			// pnlClose
			// 
			this.pnlClose.BackColor = System.Drawing.Color.Transparent;
			this.pnlClose.Controls.Add(this.btnClose);
			this.pnlClose.Controls.Add(this.pnlCloseSpacer);
			this.pnlClose.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlClose.Location = new System.Drawing.Point(547, 0);
			this.pnlClose.Name = "pnlClose";
			this.pnlClose.Padding = new System.Windows.Forms.Padding(0, 12, 0, 13);
			this.pnlClose.Size = new System.Drawing.Size(82, 48);
			this.pnlClose.TabIndex = 10;
			this.pnlClose.Visible = false;
			// 
			// btnClose
			// 
			this.btnClose.Dock = System.Windows.Forms.DockStyle.Top;
			this.btnClose.Location = new System.Drawing.Point(7, 12);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 12;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.OnClick_btnClose);
			// 
			// pnlCloseSpacer
			// 
			this.pnlCloseSpacer.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlCloseSpacer.Location = new System.Drawing.Point(0, 12);
			this.pnlCloseSpacer.Name = "pnlCloseSpacer";
			this.pnlCloseSpacer.Size = new System.Drawing.Size(7, 23);
			this.pnlCloseSpacer.TabIndex = 11;
			// 
			// pnlNext
			// 
			this.pnlNext.BackColor = System.Drawing.Color.Transparent;
			this.pnlNext.Controls.Add(this.btnNext);
			this.pnlNext.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlNext.Location = new System.Drawing.Point(308, 0);
			this.pnlNext.Name = "pnlNext";
			this.pnlNext.Padding = new System.Windows.Forms.Padding(0, 12, 0, 13);
			this.pnlNext.Size = new System.Drawing.Size(75, 48);
			this.pnlNext.TabIndex = 3;
			// 
			// pnlBack
			// 
			this.pnlBack.BackColor = System.Drawing.Color.Transparent;
			this.pnlBack.Controls.Add(this.btnBack);
			this.pnlBack.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlBack.Location = new System.Drawing.Point(233, 0);
			this.pnlBack.Name = "pnlBack";
			this.pnlBack.Padding = new System.Windows.Forms.Padding(0, 12, 0, 13);
			this.pnlBack.Size = new System.Drawing.Size(75, 48);
			this.pnlBack.TabIndex = 1;
			// 
			// WizardCommandButtonsFrame
			// 
			this.Controls.Add(this.pnlBack);
			this.Controls.Add(this.pnlNext);
			this.Controls.Add(this.pnlFinish);
			this.Controls.Add(this.pnlFinishLater);
			this.Controls.Add(this.pnlClose);
			this.Controls.Add(this.pnlCancel);
			this.Controls.Add(this.pnlHelp);
			this.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "WizardCommandButtonsFrame";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 26, 0);
			this.Size = new System.Drawing.Size(819, 48);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
			this.pnlHelp.ResumeLayout(false);
			this.pnlFinish.ResumeLayout(false);
			this.pnlCancel.ResumeLayout(false);
			this.pnlFinishLater.ResumeLayout(false);
			this.pnlClose.ResumeLayout(false);
			this.pnlNext.ResumeLayout(false);
			this.pnlBack.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Sends specified simulated click button without an event arg
		/// </summary>
		/// <param name="button"></param>
		private void SimulateClickButton(Button button, WizardCommandButtonsCancelEventHandler eventHandler, CancelEventArgs e)
		{
			// If none was given, create a new CancelEventArg
			if (e == null)
				e = new CancelEventArgs();

            // Validate that the button they wish to call is available
            e.Cancel = !button.Visible; 
			
            // Ensure focus to ensure full validation
            if (!e.Cancel)
                e.Cancel = !button.Focus();

			// If visible and has focus, go ahead and call event handler
			if (!e.Cancel)
				if (eventHandler != null)
					eventHandler(button, e);
		} // SimulateClickButton

		/// <summary>
		/// Sets the flat button style for each button control
		/// </summary>
		/// <param name="ctrl"></param>
		/// <param name="style"></param>
		private void SetButtonFlatStyle(Control ctrl, FlatStyle style)
		{
			// Only childless controls are styled, and then only if they are Buttons. Spacers and
			// empty panels are passed over.
			if (ctrl.Controls.Count > 0)
			{
				foreach (Control childCtrl in ctrl.Controls)
				{
					SetButtonFlatStyle(childCtrl, style);
				}
			}
			else if (ctrl is Button)
				((Button)ctrl).FlatStyle = style;
		}

	}
}
