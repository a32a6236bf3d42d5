/*
 * Arranges a wizard-style screen from docked panels: a navigation bar on the left, a description
 * strip on top, a frame control area at the bottom and a content area filling the rest. Callers
 * place one control into an area through its property, which passes it to SetAreaControl, and read
 * it back as the panel's first child. The header, image and status bar areas are not laid out
 * here, so their properties return null or false and ignore assignments. The Show properties hide
 * or show a panel together with its spacer.
 */
namespace Sage.Windows.Forms.CommonLayoutControls
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class SimpleWizardLayoutControl : System.Windows.Forms.UserControl, ILayoutControl
	{
		/// <summary>
		/// Groups the Show properties under one heading in the designer's property grid.
		/// </summary>
		const string LAYOUT_AREA_CATEGORY = "Form Layout Areas";

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The panels must exist before any area property is used, because every property reads or
		/// writes them directly.
		/// </summary>
		public SimpleWizardLayoutControl()
		{ 
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region ILayoutControl Members
		[Browsable(false)]
		public UserControl ContentAreaControl
		{
			// Gives null when the panel is empty, and also when its first child is not a
			// UserControl, because of the as cast.
			get { return pnlContentArea.Controls.Count == 0 ? null : pnlContentArea.Controls[0] as UserControl; }
			set 
			{
				SetAreaControl(this.pnlContentArea, value);
				// Content and frame control areas take part in tabbing, while the navigation bar
				// and description areas set TabStop to false.
				if (value != null) value.TabStop = true;
			}
		}

		[Browsable(false)]
		public UserControl NavigationBarControl
		{
			get { return pnlNavigationBarArea.Controls.Count == 0 ? null : pnlNavigationBarArea.Controls[0] as UserControl; } 
			set 
			{
				SetAreaControl(this.pnlNavigationBarArea, value);
				if (value != null) value.TabStop = false;
			}
		}

		[Browsable(false)]
		public UserControl FrameControlAreaControl
		{
			get { return pnlFrameControlArea.Controls.Count == 0 ? null : pnlFrameControlArea.Controls[0] as UserControl; }
			set 
			{
				SetAreaControl(this.pnlFrameControlArea, value); 
				if (value != null) value.TabStop = true;
			}
		}

		/// <summary>
		/// Assigning here has no effect, because no image panel is created.
		/// </summary>
		[Browsable(false)]
		public Control ImageAreaControl { set {} }

		[Browsable(false)]
		public UserControl ContentDescriptionAreaControl
		{
			get { return pnlDescriptionArea.Controls.Count == 0 ? null : pnlDescriptionArea.Controls[0] as UserControl; }
			set 
			{
				SetAreaControl(this.pnlDescriptionArea, value); 
				if (value != null) value.TabStop = false;
			}
		}

		[Browsable(false)]
		public UserControl HeaderAreaControl { get { return null; } set { } }

		[Browsable(false)]
		public bool ShowApplicationHeaderBar { get { return false; } set { } }

		[Description("True to Show, False to Hide Navigation Bar Area")]
		[Category(LAYOUT_AREA_CATEGORY)]
		[RefreshProperties(RefreshProperties.All)]
		public bool ShowNavigationBar 
		{
			get { return this.pnlNavigationBarArea.Visible; }
			set 
			{
				this.pnlNavigationBarArea.Visible = value;
				// The spacer is toggled too, so no 6-pixel gap remains beside a hidden navigation
				// bar.
				this.pnlNavigationBarSpacer.Visible = value;
			}
		}

		[Browsable(false)]
		public bool ShowImageArea { get { return false; } set { } }

		[Description("True to Show, False to Hide Frame Control Area")]
		[Category(LAYOUT_AREA_CATEGORY)]
		[RefreshProperties(RefreshProperties.All)]
		public bool ShowFrameControlArea
		{
			get { return this.pnlFrameControlArea.Visible; }
			set 
			{
				this.pnlFrameControlArea.Visible = value;
				this.pnlFrameControlAreaSpacer.Visible = value;
			}
		}

		[Browsable(false)]
		public bool ShowNavigationImageArea { get { return this.ShowNavigationBar; } set { this.ShowNavigationBar = value; } }

		[Browsable(false)]
		public bool ShowStatusBarArea { get { return false; } set { } }

		[Description("True to Show, False to Hide Content Description Area")]
		[Category(LAYOUT_AREA_CATEGORY)]
		[RefreshProperties(RefreshProperties.All)]
		public bool ShowContentDescriptionArea
		{
			get { return this.pnlDescriptionArea.Visible; }
			// The description area has no spacer, so only the panel is toggled.
			set { this.pnlDescriptionArea.Visible = value; }
		}

		[Browsable(true)]
		public int NavigationBarWidth { get { return this.pnlNavigationBarArea.Width; } set { Size size = new Size(value, pnlNavigationBarArea.Height); this.pnlNavigationBarArea.Size = size; } }
		#endregion

		void SetAreaControl(Panel pnlArea, Control Areacontrol)
		{
			// A null value leaves the existing control in place, so an area cannot be emptied
			// through its property.
			if (Areacontrol == null) return;

			pnlArea.Controls.Clear();
			pnlArea.Controls.Add(Areacontrol);
			// Fill docking makes the hosted control resize with its panel.
			pnlArea.Controls[0].Dock = DockStyle.Fill;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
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
			this.pnlContentArea = new System.Windows.Forms.Panel();
			this.pnlNavigationBarArea = new System.Windows.Forms.Panel();
			this.pnlFrameControlArea = new System.Windows.Forms.Panel();
			this.pnlDescriptionArea = new System.Windows.Forms.Panel();
			this.pnlFrameControlAreaSpacer = new System.Windows.Forms.Panel();
			this.pnlNavigationBarSpacer = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// pnlContentArea
			// 
			this.pnlContentArea.BackColor = System.Drawing.SystemColors.Window;
			this.pnlContentArea.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlContentArea.Location = new System.Drawing.Point(176, 80);
			this.pnlContentArea.Name = "pnlContentArea";
			this.pnlContentArea.Size = new System.Drawing.Size(413, 308);
			this.pnlContentArea.TabIndex = 6;
			// 
			// pnlNavigationBarArea
			// 
			this.pnlNavigationBarArea.BackColor = System.Drawing.SystemColors.ControlLight;
			this.pnlNavigationBarArea.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlNavigationBarArea.Location = new System.Drawing.Point(0, 0);
			this.pnlNavigationBarArea.Name = "pnlNavigationBarArea";
			this.pnlNavigationBarArea.Size = new System.Drawing.Size(170, 388);
			this.pnlNavigationBarArea.TabIndex = 4;
			// 
			// pnlFrameControlArea
			// 
			this.pnlFrameControlArea.AutoScroll = true;
			this.pnlFrameControlArea.AutoScrollMinSize = new System.Drawing.Size(500, 26);
			this.pnlFrameControlArea.BackColor = System.Drawing.SystemColors.Control;
			this.pnlFrameControlArea.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlFrameControlArea.Location = new System.Drawing.Point(0, 394);
			this.pnlFrameControlArea.Name = "pnlFrameControlArea";
			this.pnlFrameControlArea.Size = new System.Drawing.Size(589, 56);
			this.pnlFrameControlArea.TabIndex = 5;
			// 
			// pnlDescriptionArea
			// 
			this.pnlDescriptionArea.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.pnlDescriptionArea.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlDescriptionArea.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.pnlDescriptionArea.Location = new System.Drawing.Point(176, 0);
			this.pnlDescriptionArea.Name = "pnlDescriptionArea";
			this.pnlDescriptionArea.Size = new System.Drawing.Size(413, 80);
			this.pnlDescriptionArea.TabIndex = 7;
			// 
			// pnlFrameControlAreaSpacer
			// 
			this.pnlFrameControlAreaSpacer.BackColor = System.Drawing.SystemColors.Window;
			this.pnlFrameControlAreaSpacer.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlFrameControlAreaSpacer.Location = new System.Drawing.Point(0, 388);
			this.pnlFrameControlAreaSpacer.Name = "pnlFrameControlAreaSpacer";
			this.pnlFrameControlAreaSpacer.Size = new System.Drawing.Size(589, 6);
			this.pnlFrameControlAreaSpacer.TabIndex = 8;
			// 
			// pnlNavigationBarSpacer
			// 
			this.pnlNavigationBarSpacer.BackColor = System.Drawing.SystemColors.Window;
			this.pnlNavigationBarSpacer.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlNavigationBarSpacer.Location = new System.Drawing.Point(170, 0);
			this.pnlNavigationBarSpacer.Name = "pnlNavigationBarSpacer";
			this.pnlNavigationBarSpacer.Size = new System.Drawing.Size(6, 388);
			this.pnlNavigationBarSpacer.TabIndex = 9;
			// 
			// SimpleWizardLayoutControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pnlContentArea);
			this.Controls.Add(this.pnlDescriptionArea);
			this.Controls.Add(this.pnlNavigationBarSpacer);
			this.Controls.Add(this.pnlNavigationBarArea);
			this.Controls.Add(this.pnlFrameControlAreaSpacer);
			this.Controls.Add(this.pnlFrameControlArea);
			this.Name = "SimpleWizardLayoutControl";
			this.Size = new System.Drawing.Size(589, 450);
			this.ResumeLayout(false);

		}
		#endregion

		Panel pnlContentArea;

		/// <summary>
		/// Every area panel holds at most one child, which is its index 0.
		/// </summary>
		Panel pnlFrameControlArea;
		private System.Windows.Forms.Panel pnlNavigationBarArea;
		private System.Windows.Forms.Panel pnlDescriptionArea;
		private System.Windows.Forms.Panel pnlFrameControlAreaSpacer;
		private System.Windows.Forms.Panel pnlNavigationBarSpacer;
	}
}
