/*
 * Presents a web browser as an app shell content window, creating the underlying
 * ProxyWebBrowserForm lazily the first time Window is read, which Show and GetWindow do.
 * InitializeWithArguments must run first, since it stores the shell and takes the initial URL from
 * the arguments and the home page from the shell. XML assigned before the form exists is cached in
 * _strXML and pushed into the form when it is created. The other settings return defaults and
 * ignore writes until then. Close disposes the form so a later Show builds a new one.
 */
using System;
using Sage.UI.AppShell;

namespace Sage.UI.AppShell
{
	public class ProxyWebBrowserContentWindow : IContentWindow, ISettings
	{
		public string _strXML = "";

		#region IContentWindow Implementation

		public string ID { get; private set; }

		public ProxyWebBrowserContentWindow()
		{
			// A fresh GUID per instance, passed to the form as its content window ID.
			this.ID = Guid.NewGuid().ToString();
		}

		public void Refresh()
		{
			if (this.WebBrowserForm != null)
			{
				this.WebBrowserForm.Refresh();
			}
		}

		public void Initialize(IAppShell iAppShell)
		{
			InitializeWithArguments(iAppShell, null);
		}

		public void InitializeWithArguments(IAppShell iAppShell, string strArguments)
		{
			this.AppShell = iAppShell;
			this.Arguments = strArguments;

			// The same argument string serves as initial URL, document name and window name.
			this.InitialURL = this.Arguments;
			this.HomeURL = (this.AppShell == null) ? "" : this.AppShell.DefaultWebPage;
		}

		public string GetDocumentName()
		{
			return this.Arguments;
		}

		public int GetWindow()
		{
			// Reading Window creates the form if needed, so asking for the handle instantiates the
			// browser.
			return (int)this.Window.Handle;
		}

		public string GetName()
		{
			return GetDocumentName();
		}

		public int GetIcon()
		{
			return -1;
		}

		public void Show()
		{
			this.Window.Show();
		}

		public void Hide()
		{
			// Checks the backing property, not Window, so hiding never creates a form.
			if (this.WebBrowserForm != null)
			{
				this.Window.Hide();
			}
		}

		public bool CanClose()
		{
			return true;
		}

		public bool CanHide()
		{
			return true;
		}

		public void Close()
		{
			if (CanClose() && (this.WebBrowserForm != null))
			{
				this.WebBrowserForm.Close();
				// Nulling the form lets Window build a new one later; clearing _strXML means that
				// form starts without the cached settings.
				this.WebBrowserForm.Dispose();
				this.WebBrowserForm = null;
				_strXML = string.Empty;
			}
		}

		#endregion

		#region Events

		private void WebBrowserForm_SettingsChanged(object sender, SettingsChangedEventArguments args)
		{
			// Copied to a local so the null check and the call use the same delegate.
			EventHandler<SettingsChangedEventArguments> sc = this.SettingsChanged;

			if (sc != null)
			{
				sc(this, args);
			}
		}

		#endregion

		#region Private properties and methods

		private ProxyWebBrowserForm WebBrowserForm { get; set; }

		private IAppShell AppShell { get; set; }
		private string Arguments { get; set; }

		private string InitialURL { get; set; }
		private string HomeURL { get; set; }

		#region Window management

		private ProxyWebBrowserForm Window
		{
			get 
			{
				if (this.WebBrowserForm == null)
				{
					string strInitialURL = this.InitialURL;

					// Only an existing folder path is left unchanged; anything else gets the shell
					// fragment, so "page.htm" becomes "page.htm#ShellID" followed by the shell's
					// ID.
					if (!System.IO.Directory.Exists(strInitialURL) || System.IO.File.Exists(strInitialURL))
					{
						strInitialURL = string.Format("{0}#ShellID{1}", this.InitialURL, this.AppShell.ID);
					}

					this.WebBrowserForm = new ProxyWebBrowserForm(this.AppShell, strInitialURL, this.HomeURL, this.ID);

					// Kept hidden until Show calls Window.Show.
					this.WebBrowserForm.Visible = false;
					this.WebBrowserForm.SettingsChanged +=new EventHandler<SettingsChangedEventArguments>(WebBrowserForm_SettingsChanged);

					// Replays XML that was assigned before the form existed.
					if (!string.IsNullOrEmpty(_strXML))
					{
						WebBrowserForm.XML = _strXML;
					}
				}
			
				return this.WebBrowserForm;
			}
		}

		#endregion
		#endregion

		#region ISettings implementation

		public bool IsUsable 
		{
			get
			{
				// False while no form exists.
				return (null != this.WebBrowserForm) && this.WebBrowserForm.IsUsable;
			}

			set
			{ 
				if (null != this.WebBrowserForm)
				{
					this.WebBrowserForm.IsUsable = value;
				}
			}
		}

		public bool IsActive 
		{ 
			get
			{
				return (null != this.WebBrowserForm) && this.WebBrowserForm.IsActive;
			}
			set
			{ 
				if (null != this.WebBrowserForm)
				{
					this.WebBrowserForm.IsActive = value;
				}
			}
		}

		public string DocumentTitle
		{ 
			get
			{ 
				return (this.WebBrowserForm == null) ? "" : this.WebBrowserForm.DocumentTitle;
			}
			set
			{ 
				if (this.WebBrowserForm != null)
				{
					this.WebBrowserForm.DocumentTitle = value; 
				}
			} 
		}

		public string XML
		{
			get
			{
				// Without a form the cached string is returned, so early reads see what was set.
				return (this.WebBrowserForm == null) ? _strXML : this.WebBrowserForm.XML;
			}

			set
			{
				// Cached even when a form exists, but only replayed into a newly created form.
				_strXML = value;

				if (this.WebBrowserForm != null)
				{
					this.WebBrowserForm.XML = _strXML;
				}
			}
		}

		public event EventHandler<SettingsChangedEventArguments> SettingsChanged;

		#endregion
	}
}
