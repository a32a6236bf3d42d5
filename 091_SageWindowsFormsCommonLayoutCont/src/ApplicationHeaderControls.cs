using System.Windows.Forms;

namespace Sage.Windows.Forms.CommonLayoutControls
{
    public sealed partial class ApplicationHeaderControl : UserControl
    {
        /// <summary>
        /// Property to get and set the Application Title Text displayed by the control
        /// </summary>
        public string ApplicationTitle
        {
            get
            {
                return lblAppTitle.Text;
            }
            set
            {
                // A null value throws here because ToString is called on it, so the title cannot
                // be cleared with null.
                lblAppTitle.Text = value.ToString();
            }
        }

        /// <summary>
        /// Property to set the lozenges area of the header area. The display area of the control will be adjusted
        /// to meet the width/height requirements of the control used to set this property.
        /// </summary>
        public Control LozengesAreaControl
        {
            get
            {
                // Returns null if no control has been set yet, since the panel starts empty.
                return pnlLozenges.Controls.Count > 0 ? pnlLozenges.Controls[0] : null;
            }
            set
            {
                // Only one control is kept; any earlier one is removed, not disposed.
                pnlLozenges.Controls.Clear();
                pnlLozenges.Controls.Add(value);
                // Docked to the top, so the control keeps its own height inside the 200-pixel-wide
                // slot.
                pnlLozenges.Controls[0].Dock = DockStyle.Top;
            }
        }        
    }
}
