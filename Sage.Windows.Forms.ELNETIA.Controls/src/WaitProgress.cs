using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Sage.Business.Shared;
using Sage.Windows.Forms.Controls;

namespace Sage.Windows.Forms.ELNETIA.Controls
{
	/// <summary>
	/// A modal dialog with a moving progress bar, shown while a worker runs on its own thread. It
	/// closes when the worker ends; an exception of the worker is thrown again to the caller.
	/// </summary>
	public class WaitProgress : Form
	{
		private readonly WaitProgressControl _progress = new WaitProgressControl();
		private readonly WorkerDelegate _worker;
		private readonly object _parameters;
		private Exception _error;

		private WaitProgress(WorkerDelegate worker, object parameters, string text)
		{
			_worker = worker;
			_parameters = parameters;
			Text = text;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(360, 80);
			_progress.Dock = DockStyle.Fill;
			_progress.ControlText = new string[] { text };
			Controls.Add(_progress);
			Shown += delegate { _progress.Start(); new Thread(Run) { IsBackground = true }.Start(); };
		}

		public static void ShowDialog(WorkerDelegate worker, string text)
		{
			ShowDialog(worker, null, text);
		}

		public static void ShowDialog(WorkerDelegate worker, object parameters, string text)
		{
			using (WaitProgress dialog = new WaitProgress(worker, parameters, text))
			{
				dialog.ShowDialog();
				if (dialog._error != null)
				{
					throw dialog._error;
				}
			}
		}

		private void Run()
		{
			try
			{
				_worker(this, new WorkerEventArgs(_parameters));
			}
			catch (Exception e)
			{
				_error = e;
			}
			BeginInvoke(new MethodInvoker(Close));
		}
	}
}
