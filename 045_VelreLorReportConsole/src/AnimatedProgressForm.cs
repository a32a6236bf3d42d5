namespace VelreLor.ReportConsole
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A small window with a message above a moving (marquee) progress bar, shown while work runs.
    /// </summary>
    class AnimatedProgressForm : Form
    {
        public AnimatedProgressForm(string strMessage)
        {
            Text = strMessage;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ClientSize = new Size(320, 70);

            Controls.Add(new Label { Text = strMessage, Location = new Point(10, 10), Size = new Size(300, 20) });
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(10, 38), Size = new Size(300, 20) });
        }
    }
}
