/*
 * Runs an invisible window so that other threads can have report windows created on this window's
 * own message-loop thread. A caller such as CreateReportForm goes through SendTransaction.
 * SendTransaction reserves a numeric transaction ID in a shared dictionary, sends a registered
 * window message carrying that ID to WindowHandle, and then reads back whatever WndProc stored in
 * the transaction's oResult. WndProc builds the requested form on the window's thread, or starts a
 * delayed self-kill for the shutdown message. OnLoad must have run first, because it assigns
 * WindowHandle and the three message IDs that both sides compare against.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.ELNETIA.CoreProxy.Reporting;
using Sage.MINOVIO.Core;
using Sage.MINOVIO.Core.Proxy;
namespace Sage.ELNETIA.CoreProxy
{
	#region MessagingForm Class

	internal class MessagingForm : System.Windows.Forms.Form
	{
		#region Private Variable Declarations

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonOK;

		/// <summary>
		/// Guards every read and write of the transaction dictionary made by SendTransaction, which
		/// may be called from threads other than the window's own.
		/// </summary>
		private static readonly object _lock = new object ();

		#endregion

		#region Private Static Properties

		/// <summary>
		/// Maps a transaction ID to its MessagingFormTransaction. An entry exists only while a
		/// SendTransaction call is in flight; WndProc finds the entry through the ID carried in
		/// WParam.
		/// </summary>
		private static Dictionary<int, MessagingFormTransaction> MessagingFormTransactionDictionary
		{
			get;
			set;
		}

		#endregion
		#region Public Static Properties

		/// <summary>
		/// Set in OnLoad; every message sent or posted by SendTransaction targets this handle. It
		/// stays at its default until a MessagingForm has loaded.
		/// </summary>
		public static IntPtr WindowHandle
		{
			get;
			set;
		}

		#endregion

		#region Private Static Properties

		/// <summary>
		/// The three message IDs come from RegisterWindowMessage in OnLoad. WndProc compares
		/// incoming messages against them, and the static Create and ShutDown methods send them.
		/// </summary>
		private static int CreateReportFormMessage
		{
			get;
			set;
		}

		private static int CreateReportUserControlHostFormMessage
		{
			get;
			set;
		}

		private static int ShutDownProxyMessage
		{
			get;
			set;
		}

		#endregion

		#region Constructors

		public MessagingForm ()
		{
			// Each construction replaces the dictionary, so any transaction still pending from an
			// earlier instance is dropped.
			MessagingForm.MessagingFormTransactionDictionary = new Dictionary<int, MessagingFormTransaction> ();
			this.InitializeComponent ();
		}

		#endregion

		#region Protected Static Methods

		protected override void OnLoad (EventArgs e)
		{
			base.OnLoad(e);

			// Make this window a tool window, so they never show up in any task bar
			uint uiExtendedWindowStyle = NativeFunctions.GetWindowLong(Handle, GetWindowLong.GWL_EXSTYLE);
			NativeFunctions.SetWindowLong(Handle, GetWindowLong.GWL_EXSTYLE, uiExtendedWindowStyle | ExtendedWindowStyles.WS_EX_TOOLWINDOW);

			// Published after the extended style change so that callers on other threads can
			// address this window.
			WindowHandle = Handle;

			// RegisterWindowMessage returns the same ID for the same string anywhere in the
			// session, so sender and receiver agree on these numbers without sharing constants.
			CreateReportFormMessage = NativeFunctions.RegisterWindowMessage("Sage.ELNETIA.Reporting.CreateReportForm");
			CreateReportUserControlHostFormMessage = NativeFunctions.RegisterWindowMessage("Sage.ELNETIA.Reporting.CreateReportUserControlHostForm");
			ShutDownProxyMessage = NativeFunctions.RegisterWindowMessage("Sage.ELNETIA.Reporting.ShutDownProxy");
		}

		protected override void OnClosing (CancelEventArgs e)
		{
			base.OnClosing(e);
		}

		protected override void WndProc (ref Message message)
		{
			if (message.Msg == MessagingForm.CreateReportFormMessage)
			{
				// Created inside WndProc, the form belongs to this window's thread and is pumped
				// by its message loop.
				ReportForm rfForm = new ReportForm();
				rfForm.Show();
				// Setting TopMost and then clearing it again, around Activate, brings the new form
				// to the front without leaving it permanently on top.
				rfForm.TopMost = true;
				rfForm.Activate();
				rfForm.TopMost = false;

				// WParam carries the ID that SendTransaction registered before sending. The
				// indexer needs that entry to exist, which holds while the sender is still blocked
				// in SendMessage.
				int iTransactionID = (int) message.WParam;
				MessagingForm.MessagingFormTransactionDictionary[iTransactionID].oResult = rfForm;
				
				// Make sure it gets set here in this AppDomain, which is the AppDomain that generated to proxy
				ProxyInformation.GlobalNumberReportFormsOpen++;
			}
			else if (message.Msg == MessagingForm.CreateReportUserControlHostFormMessage)
			{
				ReportUserControlHostForm ruchfForm = new ReportUserControlHostForm ();
				ruchfForm.Show ();

				int iTransactionID = (int) message.WParam;
				MessagingForm.MessagingFormTransactionDictionary[iTransactionID].oResult = ruchfForm;
			}
			else if (message.Msg == MessagingForm.ShutDownProxyMessage)
			{
				// Kills the process from a separate thread after a 5000 ms sleep. This lets
				// WndProc return and the posting caller carry on before the process ends.
				System.Threading.Thread ShutDownProxyThread = new System.Threading.Thread
				(
					delegate()
					{
						System.Threading.Thread.Sleep(5000);
						
						System.Diagnostics.Process prcProcess = System.Diagnostics.Process.GetProcessById(System.Diagnostics.Process.GetCurrentProcess().Id);
						if (prcProcess != null)
						{
							prcProcess.Kill();
						}
					}
				);
				ShutDownProxyThread.Start();
			}

			// Every message, including the three handled ones, still goes to the default handling.
			base.WndProc (ref message);
		}
		#endregion

		#region Private Static Methods

		/// <summary>
		/// Scans upward from 10000 for the first unused key. For example, with 10000 and 10001 in
		/// flight it returns 10002. It must run under _lock, because it and the later insert have
		/// to act as one step.
		/// </summary>
		private static int GetFreeTransactionID ()
		{
			int iTransactionID = 10000;
			while (true)
			{
				if (MessagingForm.MessagingFormTransactionDictionary.ContainsKey(iTransactionID) == true)
				{
					iTransactionID++;
					continue;
				}
				else
				{
					return (iTransactionID);
				}
			}
		}

		/// <summary>
		/// Returns default(ResultType) when WndProc stored nothing. With bPostMessage, PostMessage
		/// returns before WndProc runs, so oResult is still null at the second lock and the entry
		/// is removed before the message is handled; ShutDownProxy therefore always gets 0. With
		/// SendMessage, the call blocks until WndProc has returned, so the stored form is already
		/// in oResult.
		/// </summary>
		private static ResultType SendTransaction<ResultType> (uint uMessage, object oParameters, bool bPostMessage = false)
		{
			MessagingFormTransaction mftTransaction = new MessagingFormTransaction ();

			ResultType prResult;
			prResult = default (ResultType);

			int iTransactionID;
			lock (MessagingForm._lock)
			{
				iTransactionID = MessagingForm.GetFreeTransactionID();
				MessagingForm.MessagingFormTransactionDictionary[iTransactionID] = mftTransaction;
				mftTransaction.oParameters = oParameters;
				mftTransaction.oResult = null;
			}
			if (bPostMessage == true)
			{
				NativeFunctions.PostMessage(WindowHandle, uMessage, iTransactionID, 0);
			}
			else
			{
				NativeFunctions.SendMessage (WindowHandle, uMessage, iTransactionID, 0);
			}
			// The entry is removed under the lock, so its ID can be handed out again by a later
			// call.
			lock (MessagingForm._lock)
			{
				if (mftTransaction.oResult != null)
				{
					// The cast throws InvalidCastException if WndProc stored an object of another
					// type than ResultType.
					prResult = (ResultType) mftTransaction.oResult;
				}
				MessagingForm.MessagingFormTransactionDictionary.Remove(iTransactionID);
			}

			return (prResult);
		}

		internal static ReportForm CreateReportForm ()
		{
			return (MessagingForm.SendTransaction <ReportForm> (((uint) MessagingForm.CreateReportFormMessage), null));
		}

		internal static ReportUserControlHostForm CreateReportUserControlHostForm ()
		{
			return (MessagingForm.SendTransaction <ReportUserControlHostForm> (((uint) MessagingForm.CreateReportUserControlHostFormMessage), null));
		}

		internal static int ShutDownProxy ()
		{
			// The message is posted rather than sent, so this call does not wait for the shutdown
			// thread to start.
			return (MessagingForm.SendTransaction <int> (((uint) MessagingForm.ShutDownProxyMessage), null, true));
		}

		#endregion
		#region Protected Methods

		protected override void Dispose(bool bDisposing)
		{
			if (bDisposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose(bDisposing);
		}

		private void InitializeComponent ()
		{
			this.buttonOK = new System.Windows.Forms.Button ();
			this.SuspendLayout ();
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point (110, 18);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size (75, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// MessagingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			// A zero client size, no border, zero opacity and no taskbar entry leave the window
			// present for messaging but never visible.
			this.ClientSize = new System.Drawing.Size (0, 0);
			this.Controls.Add (this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "MessagingForm";
			this.Opacity = 0D;
			this.ShowInTaskbar = false;
			this.Text = "Sage.ELNETIA.CoreProxy Messaging";
			this.ResumeLayout (false);

		}

		#endregion
	}

	#endregion

	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************

	#region MessagingFormTransaction Class

	internal class MessagingFormTransaction
	{
		#region Public Variable Declarations

		public object				oParameters		= null;
		public object				oResult			= null;

		#endregion
	}

	#endregion
}
