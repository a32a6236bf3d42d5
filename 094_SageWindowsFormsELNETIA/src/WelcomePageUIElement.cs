/*
 * Shows the wizard's welcome page: a fixed column of step labels plus a description. The
 * description comes from the archive metadata, or from the resource string table when the metadata
 * text is empty. On activation the page hides the "select the type of data" step when the metadata
 * reports only one data type, matching the select page, which then shows a label instead of
 * choices.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Reflection;
using System.Resources;
using Sage.AOF;

namespace Sage.Windows.Forms.ELNETIA
{
	/// <summary>
	/// Welcome page of the wizard.
	/// </summary>
	public class WelcomePageUIElement : UIElementsBase
    {
		private System.ComponentModel.Container components = null;
        private Label useLbl;
        private Label selectLbl;
        private Label specifyLbl;
        private Label reviewLbl;
        private Label startLbl;
        private ResourceManager _resourceManager;

		public WelcomePageUIElement(object workingSet) : base(workingSet)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Resource table used only for the fallback subtitle.
            _resourceManager = new ResourceManager("Sage.Windows.Forms.ELNETIA.StringTable", Assembly.GetExecutingAssembly());
            Sage.AOF.WorkingSet ws = workingSet as Sage.AOF.WorkingSet;
            SetDescription(ws);
		}

        /// <summary>
        /// Precondition: the working set holds "ArchiveMetaData". A non-empty
        /// WelcomePageDescription replaces the "WELCOME_SUBTITLE" resource.
        /// </summary>
        private void SetDescription(Sage.AOF.WorkingSet workingSet)
        {
            ArchiveMetaData archiveMetaData = (ArchiveMetaData)workingSet.GetValue("ArchiveMetaData");
            StringBuilder welcomePageDescription = archiveMetaData.WelcomePageDescription;

            if (welcomePageDescription.Length > 0)
            {
                this.Description = welcomePageDescription.ToString();
            }
            else
            {
                this.Description = _resourceManager.GetString("WELCOME_SUBTITLE");
            }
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
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.useLbl = new System.Windows.Forms.Label();
            this.selectLbl = new System.Windows.Forms.Label();
            this.specifyLbl = new System.Windows.Forms.Label();
            this.reviewLbl = new System.Windows.Forms.Label();
            this.startLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // useLbl
            // 
            this.useLbl.Dock = System.Windows.Forms.DockStyle.Top;
            this.useLbl.Location = new System.Drawing.Point(0, 0);
            this.useLbl.Name = "useLbl";
            this.useLbl.Size = new System.Drawing.Size(392, 23);
            this.useLbl.TabIndex = 0;
            this.useLbl.Text = "Use this wizard to:";
            // 
            // selectLbl
            // 
            this.selectLbl.Dock = System.Windows.Forms.DockStyle.Top;
            this.selectLbl.Location = new System.Drawing.Point(0, 23);
            this.selectLbl.Name = "selectLbl";
            this.selectLbl.Size = new System.Drawing.Size(392, 23);
            this.selectLbl.TabIndex = 1;
            this.selectLbl.Text = "     •   Select the type of data you want to move.";
            // 
            // specifyLbl
            // 
            this.specifyLbl.Dock = System.Windows.Forms.DockStyle.Top;
            this.specifyLbl.Location = new System.Drawing.Point(0, 46);
            this.specifyLbl.Name = "specifyLbl";
            this.specifyLbl.Size = new System.Drawing.Size(392, 23);
            this.specifyLbl.TabIndex = 2;
            this.specifyLbl.Text = "     •   Use criteria to choose what you want to move.";
            // 
            // reviewLbl
            // 
            this.reviewLbl.Dock = System.Windows.Forms.DockStyle.Top;
            this.reviewLbl.Location = new System.Drawing.Point(0, 69);
            this.reviewLbl.Name = "reviewLbl";
            this.reviewLbl.Size = new System.Drawing.Size(392, 23);
            this.reviewLbl.TabIndex = 3;
            this.reviewLbl.Text = "     •   Review the data.";
            // 
            // startLbl
            // 
            this.startLbl.Dock = System.Windows.Forms.DockStyle.Top;
            this.startLbl.Location = new System.Drawing.Point(0, 92);
            this.startLbl.Name = "startLbl";
            this.startLbl.Size = new System.Drawing.Size(392, 23);
            this.startLbl.TabIndex = 4;
            this.startLbl.Text = "     •   Start the move.";
            // 
            // WelcomePageUIElement
            // 
            this.Controls.Add(this.startLbl);
            this.Controls.Add(this.reviewLbl);
            this.Controls.Add(this.specifyLbl);
            this.Controls.Add(this.selectLbl);
            this.Controls.Add(this.useLbl);
            this.Name = "WelcomePageUIElement";
            this.Size = new System.Drawing.Size(392, 264);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// This method is called when the element is activated
		/// </summary>
		/// <returns>bool</returns>
		public override bool OnElementActivate()
		{
            // Runs on every activation. The label is only ever hidden here, never made visible
            // again, so it stays hidden once the single-type case has been seen.
            ArchiveMetaData archiveMetaData = (ArchiveMetaData) WorkingSetReference().GetValue("ArchiveMetaData");
            if (archiveMetaData.OnlyOneDataType())
            {
                selectLbl.Visible = false;
            }

            return base.OnElementActivate();
		}
	}
}
