using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Windows.Forms.Controls
{
	/// <summary>
	/// Shows lines of text above a moving progress bar while a long task runs; Start shows it and
	/// Stop hides it again.
	/// </summary>
	[ToolboxItem(true)]
	public class WaitProgressControl : UserControl
	{
		private readonly Label lblText = new Label();
		private readonly ProgressBar prgWait = new ProgressBar();
		private string[] _controlText = new string[0];

		public WaitProgressControl()
		{
			lblText.Dock = DockStyle.Fill;
			lblText.TextAlign = ContentAlignment.BottomCenter;
			prgWait.Dock = DockStyle.Bottom;
			prgWait.Style = ProgressBarStyle.Marquee;
			prgWait.MarqueeAnimationSpeed = 0;
			Controls.Add(lblText);
			Controls.Add(prgWait);
			Visible = false;
		}

		/// <summary>The lines shown above the bar, one a line.</summary>
		public string[] ControlText
		{
			get { return _controlText; }
			set
			{
				_controlText = value ?? new string[0];
				lblText.Text = string.Join(System.Environment.NewLine, _controlText);
			}
		}

		public void Start()
		{
			prgWait.MarqueeAnimationSpeed = 50;
			Visible = true;
			BringToFront();
			Refresh();
		}

		public void Stop()
		{
			prgWait.MarqueeAnimationSpeed = 0;
			Visible = false;
		}
	}
}
