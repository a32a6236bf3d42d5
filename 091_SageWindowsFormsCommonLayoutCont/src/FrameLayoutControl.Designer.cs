using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Windows.Forms.CommonLayoutControls
{
    public sealed partial class FrameLayoutControl
    {
        #region Member Variables
        private Panel pnlBottomDivider;
        private Panel pnlTopDivider;
        private Panel pnlNavDivider;
        private Panel pnlNavContentDivider;
        private Panel pnlContentControlDivider;
        private Panel pnlTitleContentDivider;
        private Panel pnlHeaderArea;
        private Panel pnlStatusBar;
        private Panel pnlNavigationArea;
        private Panel pnlNavigationBarArea;
        private Panel pnlImageArea;
        private Panel pnlDescriptionArea;
        private Panel pnlFrameControlArea;
        private Panel pnlContentArea;
        private Container components;
        #endregion

        #region Constructor/Destructor
        public FrameLayoutControl() : base()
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
            this.pnlNavigationArea = new System.Windows.Forms.Panel();
            this.pnlNavigationBarArea = new System.Windows.Forms.Panel();
            this.pnlNavDivider = new System.Windows.Forms.Panel();
            this.pnlImageArea = new System.Windows.Forms.Panel();
            this.pnlDescriptionArea = new System.Windows.Forms.Panel();
            this.pnlTitleContentDivider = new System.Windows.Forms.Panel();
            this.pnlFrameControlArea = new System.Windows.Forms.Panel();
            this.pnlStatusBar = new System.Windows.Forms.Panel();
            this.pnlContentArea = new System.Windows.Forms.Panel();
            this.pnlNavContentDivider = new System.Windows.Forms.Panel();
            this.pnlTopDivider = new System.Windows.Forms.Panel();
            this.pnlBottomDivider = new System.Windows.Forms.Panel();
            this.pnlContentControlDivider = new System.Windows.Forms.Panel();
            this.pnlNavigationArea.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlHeaderArea
            //
            this.pnlHeaderArea.BackColor = System.Drawing.Color.FromArgb(111, 141, 185);
            this.pnlHeaderArea.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeaderArea.Location = new System.Drawing.Point(0, 0);
            this.pnlHeaderArea.Name = "pnlHeaderArea";
            this.pnlHeaderArea.Size = new System.Drawing.Size(850, 60);
            this.pnlHeaderArea.TabIndex = 0;
            //
            // pnlNavigationArea
            //
            this.pnlNavigationArea.BackColor = System.Drawing.Color.FromArgb(244, 243, 241);
            this.pnlNavigationArea.Controls.Add(this.pnlNavigationBarArea);
            this.pnlNavigationArea.Controls.Add(this.pnlNavDivider);
            this.pnlNavigationArea.Controls.Add(this.pnlImageArea);
            this.pnlNavigationArea.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlNavigationArea.Location = new System.Drawing.Point(0, 65);
            this.pnlNavigationArea.Name = "pnlNavigationArea";
            this.pnlNavigationArea.Size = new System.Drawing.Size(170, 653);
            this.pnlNavigationArea.TabIndex = 0;
            //
            // pnlNavigationBarArea
            //
            this.pnlNavigationBarArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlNavigationBarArea.Location = new System.Drawing.Point(0, 134);
            this.pnlNavigationBarArea.Name = "pnlNavigationBarArea";
            this.pnlNavigationBarArea.Size = new System.Drawing.Size(170, 519);
            this.pnlNavigationBarArea.TabIndex = 1;
            //
            // pnlNavDivider
            //
            this.pnlNavDivider.BackColor = System.Drawing.SystemColors.Window;
            this.pnlNavDivider.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlNavDivider.Location = new System.Drawing.Point(0, 129);
            this.pnlNavDivider.Name = "pnlNavDivider";
            this.pnlNavDivider.Size = new System.Drawing.Size(170, 5);
            this.pnlNavDivider.TabIndex = 0;
            //
            // pnlImageArea
            //
            this.pnlImageArea.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlImageArea.Location = new System.Drawing.Point(0, 0);
            this.pnlImageArea.Name = "pnlImageArea";
            this.pnlImageArea.Size = new System.Drawing.Size(170, 129);
            this.pnlImageArea.TabIndex = 0;
            //
            // pnlDescriptionArea
            //
            this.pnlDescriptionArea.BackColor = System.Drawing.Color.FromArgb(212, 224, 243);
            this.pnlDescriptionArea.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDescriptionArea.Location = new System.Drawing.Point(175, 65);
            this.pnlDescriptionArea.Name = "pnlDescriptionArea";
            this.pnlDescriptionArea.Size = new System.Drawing.Size(675, 80);
            this.pnlDescriptionArea.TabIndex = 1;
            //
            // pnlTitleContentDivider
            //
            this.pnlTitleContentDivider.BackColor = System.Drawing.SystemColors.Window;
            this.pnlTitleContentDivider.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTitleContentDivider.Location = new System.Drawing.Point(175, 145);
            this.pnlTitleContentDivider.Name = "pnlTitleContentDivider";
            this.pnlTitleContentDivider.Size = new System.Drawing.Size(675, 5);
            this.pnlTitleContentDivider.TabIndex = 2;
            //
            // pnlFrameControlArea
            //
            this.pnlFrameControlArea.AutoScroll = true;
            this.pnlFrameControlArea.AutoScrollMinSize = new System.Drawing.Size(500, 26);
            this.pnlFrameControlArea.BackColor = System.Drawing.Color.FromArgb(223, 219, 217);
            this.pnlFrameControlArea.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFrameControlArea.Location = new System.Drawing.Point(175, 662);
            this.pnlFrameControlArea.Name = "pnlFrameControlArea";
            this.pnlFrameControlArea.Size = new System.Drawing.Size(675, 56);
            this.pnlFrameControlArea.TabIndex = 2;
            //
            // pnlStatusBar
            //
            this.pnlStatusBar.BackColor = System.Drawing.Color.FromArgb(158, 148, 141);
            this.pnlStatusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlStatusBar.Location = new System.Drawing.Point(0, 723);
            this.pnlStatusBar.Name = "pnlStatusBar";
            this.pnlStatusBar.Size = new System.Drawing.Size(850, 27);
            this.pnlStatusBar.TabIndex = 0;
            this.pnlStatusBar.Visible = false;
            //
            // pnlContentArea
            //
            this.pnlContentArea.BackColor = System.Drawing.SystemColors.Window;
            this.pnlContentArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContentArea.Location = new System.Drawing.Point(175, 150);
            this.pnlContentArea.Name = "pnlContentArea";
            this.pnlContentArea.Size = new System.Drawing.Size(675, 511);
            this.pnlContentArea.TabIndex = 3;
            //
            // pnlNavContentDivider
            //
            this.pnlNavContentDivider.BackColor = System.Drawing.SystemColors.Window;
            this.pnlNavContentDivider.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlNavContentDivider.Location = new System.Drawing.Point(170, 65);
            this.pnlNavContentDivider.Name = "pnlNavContentDivider";
            this.pnlNavContentDivider.Size = new System.Drawing.Size(5, 653);
            this.pnlNavContentDivider.TabIndex = 0;
            //
            // pnlTopDivider
            //
            this.pnlTopDivider.BackColor = System.Drawing.SystemColors.Window;
            this.pnlTopDivider.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTopDivider.Location = new System.Drawing.Point(0, 60);
            this.pnlTopDivider.Name = "pnlTopDivider";
            this.pnlTopDivider.Size = new System.Drawing.Size(850, 5);
            this.pnlTopDivider.TabIndex = 0;
            //
            // pnlBottomDivider
            //
            this.pnlBottomDivider.BackColor = System.Drawing.SystemColors.Window;
            this.pnlBottomDivider.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottomDivider.Location = new System.Drawing.Point(0, 718);
            this.pnlBottomDivider.Name = "pnlBottomDivider";
            this.pnlBottomDivider.Size = new System.Drawing.Size(850, 5);
            this.pnlBottomDivider.TabIndex = 1;
            this.pnlBottomDivider.Visible = false;
            //
            // pnlContentControlDivider
            //
            this.pnlContentControlDivider.BackColor = System.Drawing.SystemColors.WindowText;
            this.pnlContentControlDivider.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlContentControlDivider.Location = new System.Drawing.Point(175, 661);
            this.pnlContentControlDivider.Name = "pnlContentControlDivider";
            this.pnlContentControlDivider.Size = new System.Drawing.Size(675, 1);
            this.pnlContentControlDivider.TabIndex = 2;
            this.pnlContentControlDivider.Visible = false;
            //
            // FrameLayoutControl
            //
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(700, 500);
            this.Controls.Add(this.pnlContentArea);
            this.Controls.Add(this.pnlContentControlDivider);
            this.Controls.Add(this.pnlFrameControlArea);
            this.Controls.Add(this.pnlTitleContentDivider);
            this.Controls.Add(this.pnlDescriptionArea);
            this.Controls.Add(this.pnlNavContentDivider);
            this.Controls.Add(this.pnlNavigationArea);
            this.Controls.Add(this.pnlBottomDivider);
            this.Controls.Add(this.pnlStatusBar);
            this.Controls.Add(this.pnlTopDivider);
            this.Controls.Add(this.pnlHeaderArea);
            this.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "FrameLayoutControl";
            this.Size = new System.Drawing.Size(850, 750);
            this.pnlNavigationArea.ResumeLayout(false);
            this.ResumeLayout(false);                        
        }
        #endregion
    }
}
