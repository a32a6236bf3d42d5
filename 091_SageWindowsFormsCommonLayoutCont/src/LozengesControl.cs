/*
 * A user control, hidden from the designer toolbox, that shows one image centred in a picture box
 * filling its area, over a fixed blue background.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Windows.Forms.CommonLayoutControls
{
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    public sealed class LozengesControl : UserControl
    {
        private PictureBox pctLozenges;
        #region Windows Designer
        private System.ComponentModel.Container components = null;
        public LozengesControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Write-only. Each set re-applies CenterImage, so the image is drawn unscaled in the
        /// middle and any part larger than the control is clipped.
        /// </summary>
        public Image LozengesImage
        {
            set
            {
                this.pctLozenges.Image = value;
                pctLozenges.SizeMode = PictureBoxSizeMode.CenterImage;
            }
        }

        /// <summary>
        /// The picture box is disposed directly, besides the components container, which stays null
        /// unless something assigns it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (pctLozenges != null)
                    pctLozenges.Dispose();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pctLozenges = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // pctLozenges
            this.pctLozenges.BackColor = System.Drawing.Color.Transparent;
            this.pctLozenges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pctLozenges.Location = new System.Drawing.Point(0, 0);
            this.pctLozenges.Name = "pctLozenges";
            this.pctLozenges.Size = new System.Drawing.Size(200, 32);
            this.pctLozenges.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pctLozenges.TabIndex = 0;
            this.pctLozenges.TabStop = false;
            // LozengesControl
            this.BackColor = Color.FromArgb(111, 141, 185);
            this.Controls.Add(this.pctLozenges);
            this.Name = "LozengesControl";
            this.Size = new System.Drawing.Size(200, 32);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
