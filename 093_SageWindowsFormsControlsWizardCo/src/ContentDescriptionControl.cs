/*
 * Shows a bold title docked on top and a description filling the rest; both properties pass their
 * text straight to those labels.
 */
namespace Sage.Windows.Forms.Controls.WizardComponent
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// The area above a wizard page that shows the page's title and its description.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public sealed class ContentDescriptionControl : UserControl
	{
		private Label lblTitle;
		private Label lblDescription;

		public ContentDescriptionControl()
		{
			InitializeComponent();
		}

		public string ContentTitle
		{
			get { return lblTitle.Text; }
			set { lblTitle.Text = value; }
		}

		public string ContentDescription
		{
			get { return lblDescription.Text; }
			set { lblDescription.Text = value; }
		}

		/// <summary>
		/// Adding the description before the title lets the Top-docked title take its strip first
		/// and leaves the remainder to the Fill-docked description.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblTitle = new Label();
			this.lblDescription = new Label();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Dock = DockStyle.Top;
			this.lblTitle.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Padding = new Padding(16, 8, 16, 0);
			this.lblTitle.Size = new Size(500, 30);
			// 
			// lblDescription
			// 
			this.lblDescription.Dock = DockStyle.Fill;
			this.lblDescription.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Padding = new Padding(16, 2, 16, 0);
			// 
			// ContentDescriptionControl
			// 
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.lblTitle);
			this.Name = "ContentDescriptionControl";
			this.Size = new Size(500, 64);
			this.ResumeLayout(false);
		}
	}
}
