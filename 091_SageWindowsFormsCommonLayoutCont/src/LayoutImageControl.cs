/*
 * Wraps the docked-fill picture box so callers can read or swap the image it displays.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Windows.Forms.CommonLayoutControls
{
    public sealed partial class LayoutImageControl : UserControl
    {
        public Image LayoutImage
        {
            get 
            { 
                return pctLayoutImage.Image; 
            }
            set 
            { 
                pctLayoutImage.Image = value;
                // Reapplies stretch mode, so any new image is scaled to the control's current
                // size.
                pctLayoutImage.SizeMode = PictureBoxSizeMode.StretchImage;
            }
        }
    }
}
