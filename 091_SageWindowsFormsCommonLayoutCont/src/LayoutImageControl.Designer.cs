using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Windows.Forms.CommonLayoutControls
{
    [ToolboxItem(false), DesignTimeVisible(false)]
    public sealed partial class LayoutImageControl
    {
        #region Member Variables
        private PictureBox pctLayoutImage;
        private Container components;
        #endregion

        #region Constructor/Destructor
        public LayoutImageControl()
            : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                pctLayoutImage.Dispose();
                if (components != null)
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LayoutImageControl));
            this.pctLayoutImage = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            //
            // pctLayoutImage
            //
            this.pctLayoutImage.BackColor = System.Drawing.Color.Transparent;
            this.pctLayoutImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pctLayoutImage.Image = ((System.Drawing.Image)(resources.GetObject("pctLayoutImage.Image")));
            this.pctLayoutImage.Location = new System.Drawing.Point(0, 0);
            this.pctLayoutImage.Name = "pctLayoutImage";
            this.pctLayoutImage.Size = new System.Drawing.Size(170, 129);
            this.pctLayoutImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pctLayoutImage.TabIndex = 0;
            this.pctLayoutImage.TabStop = false;
            //
            // LayoutImageControl
            //
            this.Controls.Add(this.pctLayoutImage);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "LayoutImageControl";
            this.Size = new System.Drawing.Size(170, 129);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
