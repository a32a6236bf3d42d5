/*
 * Wraps another IThreadedDlg and hands out its form unchanged, while message calls go to an
 * internal StringBuilder instead of the form. AddMessage adds a line break after the text,
 * AppendMessage adds none, and ClearMessages starts a new buffer.
 */
using System.Windows.Forms;
using System.Text;

namespace Sage.Windows.Forms.DataMgmt.Utils
{
	internal class ThreadedTextWindowsObj : IThreadedTextWindow, IThreadedDlg
	{
		IThreadedDlg m_threadedDlg;
		StringBuilder m_builder = new StringBuilder();
		public ThreadedTextWindowsObj(IThreadedDlg threadedDlg)
		{
			m_threadedDlg = threadedDlg;
		}

		#region IThreadedTextWindow methods
		public void AddMessage(string message)
		{
			m_builder.AppendLine(message);
		}
		public void AppendMessage(string message)
		{
			m_builder.Append(message);
		}
		public void ClearMessages()
		{
			m_builder = new StringBuilder();
		}
		#endregion
		public Form Form
		{
			get
			{
				// A null Form makes ThreadedFormInvoker treat this dialog as absent.
				if (m_threadedDlg == null)
					return null;

				return m_threadedDlg.Form;
			}
		}
	}
}
