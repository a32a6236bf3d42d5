using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.UI.AppShell;
using Sage.UI.Help;
using HelpProvider = Sage.UI.Help.HelpProvider;
using System.ComponentModel;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for TaskLinkListBox.
	/// </summary>
	public partial class TaskLinkListBox : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private string _sXmlLinkFile = "";

		private IAppShell _appShell;

        private HelpProvider _helpProvider;


        public TaskLinkListBox()
		{
			InitializeComponent();
			Load += new EventHandler(TaskLinkListBox_Load);
		}

        public TaskLinkListBox(HelpProvider helpProvider)
        {
            _helpProvider = helpProvider;
            InitializeComponent();
            Load += new EventHandler(TaskLinkListBox_Load);
        }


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

		#region Public Properties


		private const string DISPLAY_TEXT_CATEGORY = "Display Text";
		private const string INPUT_FILES = "Input Files";

		[Description("The filename for the Xml link input file for this " +
			"TaskLinkListBox.  Must be an embedded resource in the " +
			"WorkflowPages folder.")]
		[Category(INPUT_FILES)]
		public string XmlLinkFile
		{
			get { return _sXmlLinkFile; }
			set { _sXmlLinkFile = value; }
		}

		[Browsable(false)]
		public IAppShell AppShell
		{
			get { return _appShell; }
			set { _appShell = value; }
		}
		#endregion Public Properties

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.DockPadding.Left = 12;
			this.DockPadding.Top = 12;
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.Name = "TaskLinkListBox";
			this.Size = new System.Drawing.Size(240, 220);
		}
		#endregion Windows Form Designer generated code
	}
}
