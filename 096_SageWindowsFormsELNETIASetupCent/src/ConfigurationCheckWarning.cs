/*
 * Displays one configuration warning as a bold title label docked on the left and a description
 * label filling the remaining width. The Title and Description properties read and write the
 * labels' text directly, so the control keeps no separate copy of either string.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	public class ConfigurationCheckWarning : UserControl
	{
		#region Private class variable definitions

		private System.Windows.Forms.Label _warningTitle;
		private System.Windows.Forms.Label _warningDescription;
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructors/Destructors

		public ConfigurationCheckWarning()
		{	InitializeComponent();		
		}

		public ConfigurationCheckWarning(string title, string description)
		{
			// The labels exist only after this call, so setting Title or Description before it
			// would dereference null fields.
			InitializeComponent();
			Title = title;
			Description = description;
		}

		#endregion

		#region Dispose Method

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Nothing in this class assigns components, so it stays null and the check skips
				// disposing it.
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region User Interface Handler Methods

		#region Form/Tab General Controls

		#region Designer generated code

		///	<summary>
		///	Required method for Designer support - do not modify
		///	the contents of this method with the code editor.
		///	</summary>

		private void InitializeComponent()
		{
			_warningTitle = new System.Windows.Forms.Label();
			_warningDescription = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _warningTitle
			// 
			_warningTitle.Dock = System.Windows.Forms.DockStyle.Left;
			_warningTitle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			_warningTitle.Location = new System.Drawing.Point(0, 0);
			_warningTitle.Name = "_warningTitle";
			_warningTitle.Size = new System.Drawing.Size(152, 56);
			_warningTitle.TabIndex = 0;
			_warningTitle.Text = "Title";
			_warningTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _warningDescription
			// 
			_warningDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			_warningDescription.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			_warningDescription.Location = new System.Drawing.Point(152, 0);
			_warningDescription.Name = "_warningDescription";
			_warningDescription.Size = new System.Drawing.Size(352, 56);
			_warningDescription.TabIndex = 1;
			_warningDescription.Text = "Description";
			_warningDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ConfigurationCheckWarning
			// 
			this.Controls.Add(_warningDescription);
			this.Controls.Add(_warningTitle);
			this.Name = "ConfigurationCheckWarning";
			this.Size = new System.Drawing.Size(504, 56);
			this.ResumeLayout(false);
		}

		#endregion Designer generated code

		#endregion

		#region Form properties

		public string Title
		{
			get{ return _warningTitle.Text; }
			set{ _warningTitle.Text = value; }
		}

		public string Description
		{
			get{ return _warningDescription.Text; }
			set{ _warningDescription.Text = value; }
		}
		#endregion
		#endregion
	}
}
