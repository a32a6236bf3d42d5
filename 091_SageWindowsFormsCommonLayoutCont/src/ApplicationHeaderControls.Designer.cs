using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Windows.Forms.CommonLayoutControls
{
    [ToolboxItem(false), DesignTimeVisible(false)]
    public sealed partial class ApplicationHeaderControl
    {
        #region Member Variables
        private Panel pnlHeaderArea;
        private Panel pnlLozenges;
        private Panel pnlAppTitle;
        private Label lblAppTitle;
        private Panel pnlHeaderOffset;
        private Panel pnlTopHeaderOffset;
        private Container components;
        #endregion

        #region Constructor/Destructor
        public ApplicationHeaderControl()
            : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.pnlHeaderArea = new System.Windows.Forms.Panel();
            this.pnlLozenges = new System.Windows.Forms.Panel();
            this.pnlAppTitle = new System.Windows.Forms.Panel();
            this.lblAppTitle = new System.Windows.Forms.Label();
            this.pnlHeaderOffset = new System.Windows.Forms.Panel();
            this.pnlTopHeaderOffset = new System.Windows.Forms.Panel();
            this.pnlHeaderArea.SuspendLayout();
            this.pnlAppTitle.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlHeaderArea
            //
            this.pnlHeaderArea.BackColor = System.Drawing.Color.Transparent;
            this.pnlHeaderArea.Controls.Add(this.pnlLozenges);
            this.pnlHeaderArea.Controls.Add(this.pnlAppTitle);
            this.pnlHeaderArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHeaderArea.Location = new System.Drawing.Point(0, 16);
            this.pnlHeaderArea.Name = "pnlHeaderArea";
            this.pnlHeaderArea.Size = new System.Drawing.Size(960, 64);
            this.pnlHeaderArea.TabIndex = 1;
            //
            // pnlLozenges
            //
            this.pnlLozenges.BackColor = System.Drawing.Color.Transparent;
            this.pnlLozenges.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlLozenges.Location = new System.Drawing.Point(760, 0);
            this.pnlLozenges.Name = "pnlLozenges";
            this.pnlLozenges.Size = new System.Drawing.Size(200, 64);
            this.pnlLozenges.TabIndex = 4;
            //
            // pnlAppTitle
            //
            this.pnlAppTitle.BackColor = System.Drawing.Color.Transparent;
            this.pnlAppTitle.Controls.Add(this.lblAppTitle);
            this.pnlAppTitle.Controls.Add(this.pnlHeaderOffset);
            this.pnlAppTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlAppTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlAppTitle.Name = "pnlAppTitle";
            this.pnlAppTitle.Size = new System.Drawing.Size(608, 64);
            this.pnlAppTitle.TabIndex = 3;
            //
            // lblAppTitle
            //
            this.lblAppTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAppTitle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblAppTitle.ForeColor = System.Drawing.Color.White;
            this.lblAppTitle.Location = new System.Drawing.Point(24, 0);
            this.lblAppTitle.Name = "lblAppTitle";
            this.lblAppTitle.Size = new System.Drawing.Size(584, 64);
            this.lblAppTitle.TabIndex = 1;
            this.lblAppTitle.Text = "<Your application Title Here>";
            this.lblAppTitle.UseMnemonic = false;
            //
            // pnlHeaderOffset
            //
            this.pnlHeaderOffset.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlHeaderOffset.Location = new System.Drawing.Point(0, 0);
            this.pnlHeaderOffset.Name = "pnlHeaderOffset";
            this.pnlHeaderOffset.Size = new System.Drawing.Size(24, 64);
            this.pnlHeaderOffset.TabIndex = 0;
            //
            // pnlTopHeaderOffset
            //
            this.pnlTopHeaderOffset.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTopHeaderOffset.Location = new System.Drawing.Point(0, 0);
            this.pnlTopHeaderOffset.Name = "pnlTopHeaderOffset";
            this.pnlTopHeaderOffset.Size = new System.Drawing.Size(960, 16);
            this.pnlTopHeaderOffset.TabIndex = 2;
            //
            // ApplicationHeaderControl
            //
            this.Controls.Add(this.pnlHeaderArea);
            this.Controls.Add(this.pnlTopHeaderOffset);
            this.Name = "ApplicationHeaderControl";
            this.Size = new System.Drawing.Size(960, 80);
            this.BackColor = System.Drawing.Color.FromArgb(111, 141, 185);
            this.pnlHeaderArea.ResumeLayout(false);
            this.pnlAppTitle.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
