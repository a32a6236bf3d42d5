/*
 * Runs one dialog's form modally on its own background STA thread and lets other threads drive it.
 * Show starts that thread and blocks until the form's window handle exists. Each public operation
 * then stores its arguments in static fields and, when InvokeRequired is true, re-enters itself on
 * the dialog thread through Invoke, where it calls the dialog's IThreadedTextWindow or
 * IThreadedPostDlg methods. Post dialogs and message boxes leave their result in m_lastResult,
 * which callers clear with ResetLastDialogResult and then read through LastDialogResult. Close
 * closes and disposes the form and clears the shared state, and exceptions in the marshalled calls
 * are written to the console instead of being thrown.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace Sage.Windows.Forms.DataMgmt.Utils
{
	public class ThreadedFormInvoker
	{
		/// <summary>
		/// The dialog being driven; it is null before Show, after Show is given null, and after
		/// CleanupResources.
		/// </summary>
		static IThreadedDlg m_threadedDlg = null;
		//static Thread object
		static Thread m_thread = null;
		/// <summary>
		/// Callers reset this to Cancel before a call, so a call that returns early reads as
		/// Cancel.
		/// </summary>
		static DialogResult m_lastResult = DialogResult.Yes;
  
		/// <summary>
		/// MethodInvoker takes no parameters, so arguments are parked in these fields and read by
		/// the ...Funct methods after marshalling to the dialog thread.
		/// </summary>
		static string m_message;
		
		static string m_caption;

		static MessageBoxButtons m_button;

		static MessageBoxIcon m_icon;

		static Form m_childForm = null;

		/// <summary>
		/// Set by the dialog thread once the form handle exists or it gives up; Show waits on it.
		/// </summary>
		static ManualResetEvent m_handleReady = new ManualResetEvent(false);


		/// <summary>
		/// Every public entry point checks this first and does nothing when it is false.
		/// </summary>
		private static bool CheckThreadedDlgObj()
		{
			if (m_threadedDlg == null || m_threadedDlg.Form == null)
				return false;
		
			return true;
		}
		#region Thread functions
		/// <summary>
		/// Create a thread for showing the threaded form
		/// </summary>
		/// <param name="threadedForm"></param>
		/// <returns></returns>
		public static bool Show(IThreadedDlg threadedForm)
		{
			// Cleared first so that a null argument leaves no earlier dialog tracked.
			m_threadedDlg = null;	

			if (threadedForm == null)
				return false;

			m_threadedDlg = threadedForm;

			//instantiate a new thread
			m_thread = new Thread(new ThreadStart(ShowThreadedForm));

			// A background thread lets the process exit while the dialog is open, and WinForms
			// needs STA.
			m_thread.IsBackground = true;
			//Set Apartment state
			m_thread.SetApartmentState(ApartmentState.STA);
			// Start the thread
			m_handleReady.Reset();
			// The event was reset just before Start, so a Set left over from an earlier Show can't
			// release the wait early.
			m_thread.Start();
			// Wait until the dialog thread owns the form handle so later calls marshal correctly.
			m_handleReady.WaitOne();

			return true;
		}

		private static void HandleTopMost()
		{
			if (!CheckThreadedDlgObj())
				return ;
  	
			// Don't want this balloon to be TopMost to block the main window.  Doing
			// this hack for now.  Don't know why it wasn't taking effect properly.
			m_threadedDlg.Form.TopMost = false;
		}

		/// <summary>
		/// function called by the thread
		/// </summary>
		private static void ShowThreadedForm()
		{
			bool ready = false;
			try
			{
				ready = CheckThreadedDlgObj();
				if (ready)
				{
					// Reading Handle creates the window on this thread, which makes InvokeRequired
					// true for callers on any other thread.
					IntPtr handle = m_threadedDlg.Form.Handle;
				}
			}
			finally
			{
				// Set in finally so that Show's WaitOne returns even with no form or a failed
				// handle creation.
				m_handleReady.Set();
			}

			if (!ready)
				return ;

			// Runs this thread's message loop until the form closes; Invoke calls from other
			// threads are processed here.
			m_threadedDlg.Form.ShowDialog();
		}

		public static void Close()
		{
			if (!CheckThreadedDlgObj())
				return ;

			try
			{
				if(m_threadedDlg.Form.InvokeRequired)
				{
					// Invoke blocks the caller until the call completes on the dialog thread,
					// where InvokeRequired is false.
					m_threadedDlg.Form.Invoke(new MethodInvoker(Close));
					return;
				}

				if (m_threadedDlg.Form!= null)
					m_threadedDlg.Form.Activate();

				// Closing the form ends ShowDialog in ShowThreadedForm, which lets the dialog
				// thread finish.
				CleanupResources();
			}
			catch ( Exception e)
			{
				Console.WriteLine ( e.ToString());
				return ;
			}
		}

		private static void CleanupResources()
		{
			if (CheckThreadedDlgObj())
			{
				m_threadedDlg.Form.Close();

				m_threadedDlg.Form.Dispose();
			}

			// Cleared regardless of the form's state, so later calls do nothing until the next
			// Show.
			m_threadedDlg = null;
			m_thread = null;
			m_childForm = null;

			GC.Collect();			
		}

		public static void ClearMessages()
		{
			if (!CheckThreadedDlgObj())
				return ;

			try
			{
				if(m_threadedDlg.Form.InvokeRequired)
				{
					m_threadedDlg.Form.Invoke(new MethodInvoker(ClearMessages));
					return;
				}
		
				// A dialog that isn't an IThreadedTextWindow ignores message calls.
				if( m_threadedDlg is IThreadedTextWindow) 
					((IThreadedTextWindow) m_threadedDlg).ClearMessages();
			}
			catch ( Exception e)
			{
				Console.WriteLine ( e.ToString());
				return ;
			}
		}

		public static void AddMessage(string message)
		{
			if (!CheckThreadedDlgObj())
				return ;

			if (message == null)
				return;
		
			m_message = message;
			AddMessageFunct();
		}

		private static void AddMessageFunct()
		{
			try
			{	
				if (m_threadedDlg.Form.InvokeRequired)
				{
					m_threadedDlg.Form.Invoke(new MethodInvoker(AddMessageFunct));
					return;
				}
				
				if( m_threadedDlg is IThreadedTextWindow) 
					((IThreadedTextWindow) m_threadedDlg).AddMessage(m_message);
			}
			catch ( Exception e)
			{
				Console.WriteLine ( e.ToString());
				return ;
			}
		}

		public static void AppendMessage(string message)
		{
			if (!CheckThreadedDlgObj())
				return ;

			if (message == null)
				return;
		
			m_message = message;
			AppendMessageFunct();
		}

		private static void AppendMessageFunct()
		{
			try
			{	
				if (m_threadedDlg.Form.InvokeRequired)
				{
					m_threadedDlg.Form.Invoke(new MethodInvoker(AppendMessageFunct));
					return;
				}
				
				if( m_threadedDlg is IThreadedTextWindow) 
					((IThreadedTextWindow) m_threadedDlg).AppendMessage(m_message);
			}
			catch ( Exception e)
			{
				Console.WriteLine ( e.ToString());
				return ;
			}
		}

		public static void ShowDialog(Form mainForm)
		{
			if (!CheckThreadedDlgObj())
				return ;
	
			// For any other dialog type nothing is shown and LastDialogResult keeps its reset
			// value.
			if( m_threadedDlg is IThreadedPostDlg)
			{
				m_childForm = mainForm;
				ShowDialogFunct();
			}
		}

		private static void ShowDialogFunct()
		{
			try
			{	
				if (m_threadedDlg.Form.InvokeRequired)
				{
					m_threadedDlg.Form.Invoke(new MethodInvoker(ShowDialogFunct));
					return;
				}
				

				DialogResult res = DialogResult.Cancel;

				((IThreadedPostDlg) m_threadedDlg).ShowSafeDialog(m_childForm, out res);
				// After Invoke returns, the calling thread reads this through LastDialogResult.
				m_lastResult = res;
				m_childForm = null;
			}
			catch ( Exception e)
			{
				Console.WriteLine ( e.ToString());
			}
		}

		public static void ResetLastDialogResult()
		{
			m_lastResult = DialogResult.Cancel;
		}

		public static DialogResult LastDialogResult
		{
			get
			{
				return m_lastResult;
			}
		}

		public static void ShowMessageBox(string message, string caption, MessageBoxButtons button, MessageBoxIcon icon)
		{
			if (!CheckThreadedDlgObj())
				return ;
	
			if( m_threadedDlg is IThreadedPostDlg)
			{
				m_message = message;
				m_caption = caption;
				m_button  = button;
				m_icon    = icon;

				ShowMessageBoxFunct();
			}
		}

		private static void ShowMessageBoxFunct()
		{
			try
			{	
				if (m_threadedDlg.Form.InvokeRequired)
				{
					m_threadedDlg.Form.Invoke(new MethodInvoker(ShowMessageBoxFunct));
					return;
				}
				

				DialogResult res = DialogResult.Cancel;

				((IThreadedPostDlg) m_threadedDlg).ShowSafeMessageBox(m_message, m_caption, m_button, m_icon, out res);
				m_lastResult = res;
			}
			catch ( Exception e)
			{
				Console.WriteLine ( e.ToString());
			}
		}
		#endregion
	}
}
