/*
 * Borderless form, kept off the taskbar, that hosts a WPF WebBrowserUserControl in an ElementHost
 * filling the form. The control is built in InitializeComponent only when the app shell is not
 * closing. Otherwise the form has no browser and each settings member returns a default or ignores
 * writes. The constructor must assign the shell and URLs before calling InitializeComponent, since
 * it reads them. Settings-changed events from the control are re-raised with the form as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.UI.WindowsAPI;
using Sage.Diagnostics;
using VelreLor.Shell;

using System.Windows;
using System.Windows.Forms.Integration;

namespace Sage.UI.AppShell
{
	internal class ProxyWebBrowserForm : System.Windows.Forms.Form, ISettings
	{
		#region Private members

		private System.Windows.Forms.Integration.ElementHost _ehWPFWebBrowserWindowHost;
		private VelreLor.Shell.WebBrowserUserControl _winWPFWebBrowserWindow;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Construction

		public ProxyWebBrowserForm(IAppShell iAppShell, string strInitialURL, string strHomeURL, string strContentWindowID)
		{
			// A null shell is rejected before any state is set or the control is built.
			ArgumentValidator.ValidateNonNullReference(iAppShell, "iAppShell", "InternalReportWindow");

			this.AppShell = iAppShell;

			this.InitialURL = strInitialURL;
			this.HomeURL = strHomeURL;
			// These assignments must stay ahead of InitializeComponent, which passes InitialURL
			// and HomeURL to the control and checks AppShell.IsClosing.
			this.ContentWindowID = strContentWindowID;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#endregion

		#region Finalization

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool bDisposing)
		{
			if (bDisposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}

				// The WPF control is disposed and cleared, so the settings members afterwards
				// behave as if no control had been built.
				if (null != _winWPFWebBrowserWindow)
				{
					_winWPFWebBrowserWindow.Dispose();
					_winWPFWebBrowserWindow = null;
				}
			}
			base.Dispose(bDisposing);
		}

		/// <summary>
		/// Keeps the lifetime of this remotable object running forever.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			// Derived from MarshalByRefObject which needs to exist forever.
			return null;
		}

		#endregion

		#region Windows Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			bool bIsClosing = (this.AppShell != null) && this.AppShell.IsClosing;

			if (!bIsClosing)
			{
				this._ehWPFWebBrowserWindowHost = new System.Windows.Forms.Integration.ElementHost();
				this._winWPFWebBrowserWindow = new VelreLor.Shell.WebBrowserUserControl(this.InitialURL, this.HomeURL);

				this._winWPFWebBrowserWindow.SettingsChanged += new EventHandler<SettingsChangedEventArguments>(_winWPFWebBrowserWindow_SettingsChanged);

				this._ehWPFWebBrowserWindowHost.Location = new System.Drawing.Point(0, 0);
				this._ehWPFWebBrowserWindowHost.Name = "_ehWPFWebBrowserWindowHost";
				this._ehWPFWebBrowserWindowHost.Dock = System.Windows.Forms.DockStyle.Fill;
				this._ehWPFWebBrowserWindowHost.TabIndex = 0;
				this._ehWPFWebBrowserWindowHost.Text = "_ehWPFWebBrowserWindowHost";

				this._ehWPFWebBrowserWindowHost.Child = this._winWPFWebBrowserWindow;
			}

			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProxyWebBrowserForm));
			this.SuspendLayout();
			//
			// This
			// 
			resources.ApplyResources(this, "$this");
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ProxyWebBrowserForm";
			this.ShowInTaskbar = false;

			if (!bIsClosing)
			{
				this.Controls.Add(this._ehWPFWebBrowserWindowHost);
			}

			this.ResumeLayout(false);
		}
		#endregion

		#region Events

		private void _winWPFWebBrowserWindow_SettingsChanged(object sender, SettingsChangedEventArguments args)
		{
			EventHandler<SettingsChangedEventArguments> sc = this.SettingsChanged;

			if (sc != null)
			{
				// The form is passed as sender, so subscribers do not see the inner WPF control.
				sc(this, args);
			}
		}

		#endregion

		#region Properties

		private IAppShell AppShell { get; set; }
		private string ContentWindowID { get; set; }

		private string InitialURL { get; set; }
		private string HomeURL { get; set; }

		#region ISettings implementation

		public bool IsUsable 
		{
			get
			{
				// The value is read through the control's Dispatcher, which runs the read on its
				// thread and blocks until it returns; the setter writes directly.
				return (null != _winWPFWebBrowserWindow) &&
						_winWPFWebBrowserWindow.Dispatcher.Invoke<bool>(new Func<bool>(() => _winWPFWebBrowserWindow.IsUsable));
			}

			set
			{ 
				if (null != _winWPFWebBrowserWindow)
				{
					_winWPFWebBrowserWindow.IsUsable = value;
				}
			}
		}

		public bool IsActive 
		{ 
			get
			{
				return (null != _winWPFWebBrowserWindow) &&
						_winWPFWebBrowserWindow.Dispatcher.Invoke<bool>(new Func<bool>(() => _winWPFWebBrowserWindow.IsActive));
			}

			set
			{ 
				if (null != _winWPFWebBrowserWindow)
				{
					_winWPFWebBrowserWindow.IsActive = value;
				}
			}
		}
		
		public string DocumentTitle
		{ 
			get
			{ 
				// Unlike the boolean getters, the title is read directly without the Dispatcher.
				return (_winWPFWebBrowserWindow == null) ? "" : _winWPFWebBrowserWindow.DocumentTitle;
			}
			set
			{ 
				if (_winWPFWebBrowserWindow != null)
				{
					_winWPFWebBrowserWindow.DocumentTitle = value; 
				}
			} 
		}
		
		public string XML
		{
			get
			{
				// Null when no control exists; the content window substitutes its cached string
				// only when it has no form at all.
				return (null == _winWPFWebBrowserWindow) ? null : _winWPFWebBrowserWindow.XML;
			}

			set
			{
				if (null != _winWPFWebBrowserWindow)
				{
					// Writes are silently dropped when the control was not built.
					_winWPFWebBrowserWindow.XML = value;
				}
			}
		}

		public event EventHandler<SettingsChangedEventArguments> SettingsChanged;

		#endregion

		#endregion
	}
}
