using System.Windows.Forms;

namespace Sage.Windows.Forms.DataMgmt.Balloon
{
    /// <summary>
    /// The tooltip window of a balloon; WindowClosed is raised when the user clicks it shut.
    /// </summary>
    public class BalloonWindow : NativeWindow
    {
        /// <summary>
        /// The tooltip style that gives a balloon its close button.
        /// </summary>
        public const int TTS_CLOSE = 0x80;

        private const int WM_LBUTTONDOWN = 0x0201;

        public event BalloonWindowClosedEventHandler WindowClosed;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_LBUTTONDOWN && WindowClosed != null)
            {
                WindowClosed();
            }
        }
    }
}
