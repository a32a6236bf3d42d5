using System.Windows.Forms;

namespace Sage.UI.WindowsAPI
{
    /// <summary>
    /// Facts about the display device.
    /// </summary>
    public static class Gdi32
    {
        /// <summary>
        /// True when the desktop shows 256 colours or fewer, so the low colour theme is used.
        /// </summary>
        public static bool LowColorDesktop()
        {
            return Screen.PrimaryScreen.BitsPerPixel <= 8;
        }
    }
}
