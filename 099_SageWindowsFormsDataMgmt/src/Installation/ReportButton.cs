using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Sage.Windows.Forms.DataMgmt.Installation
{
    /// <summary>
    /// A custom button control used to view or save reports
    /// </summary>
    public partial class ReportButton : Button
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ReportButton()
        {
            InitializeComponent();

            // Creates the dropdown arrow used to inform the user that this button is a dropdown
            this.m_enabledArrowImage = new Bitmap(16, 16); // The arrow will fit into a 16x16 box
            this.m_disabledArrowImage = new Bitmap(16, 16);

			foreach (Image arrowImage in new Image[] { this.m_enabledArrowImage, this.m_disabledArrowImage })
			{
				Graphics arrowGraphics = Graphics.FromImage(arrowImage);
				arrowGraphics.SmoothingMode = SmoothingMode.AntiAlias;
				Pen arrowPen = new Pen(Brushes.Black);
				// The disabled image gets a gray pen; the one created just above is replaced
				// without being disposed.
				if (arrowImage == this.m_disabledArrowImage)
					arrowPen = new Pen(Brushes.Gray);
				// These five rows narrow from 8 pixels to 2, forming a downward triangle centred
				// in the 16x16 box.
				arrowGraphics.DrawLine(arrowPen, 4, 6, 11, 6);
				arrowGraphics.DrawLine(arrowPen, 4, 7, 11, 7);
				arrowGraphics.DrawLine(arrowPen, 5, 8, 10, 8);
				arrowGraphics.DrawLine(arrowPen, 6, 9, 9, 9);
				arrowGraphics.DrawLine(arrowPen, 7, 10, 8, 10);
				arrowPen.Dispose();
				arrowGraphics.Dispose();
			}
        }

        #region Fields

        private Image m_enabledArrowImage;
        private Image m_disabledArrowImage;

        #endregion

        #region Events

        /// <summary>
        /// Event raised when the [View Report] menu is selected
        /// </summary>
        public event EventHandler ViewReportClicked;

        /// <summary>
        /// Event raised when the [Save Report] menu is selected
        /// </summary>
        public event EventHandler SaveReportClicked;

        #region Event Handlers

        private void ReportButton_Paint(object sender, PaintEventArgs e)
		{
            Image arrow = this.m_enabledArrowImage;
            if (!this.Enabled)
                arrow = this.m_disabledArrowImage;

            // Top right of button
            Point xy = new Point(this.ClientRectangle.Right - arrow.Width - 8, this.ClientRectangle.Top + 4);

            e.Graphics.DrawImage(arrow, xy);
        }

        /// <summary>
        /// Raised when the button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReportButton_Click(object sender, EventArgs e)
        {
            showReportContextMenu();
        }

        /// <summary>
        /// Shows the report context menu on screen
        /// </summary>
        private void showReportContextMenu()
        {
            // Marshals to the UI thread, since the menu must be shown from the thread that owns
            // the control.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(showReportContextMenu));
                return;
            }

            // Opens the menu at the cursor, converted from screen to client coordinates as Show
            // expects.
            Point clientPoint = this.PointToClient(Control.MousePosition);
            this.contextMenuStrip1.Show(this, clientPoint);
        }

        /// <summary>
        /// Launches the [View report] event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Raises nothing when no handler is attached.
            if(ViewReportClicked != null)
                ViewReportClicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// Launches the [Save report] event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SaveReportClicked != null)
                SaveReportClicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// Invalidates the control when the context menu is closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuStrip1_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Forces an immediate full repaint after the menu closes, so the arrow is redrawn over
            // the whole button rather than only the area the menu exposed.
            this.Invalidate();
            this.Update();
        }

        #endregion

        #endregion
    }

}
