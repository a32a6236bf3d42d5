/*
 * Lets a derived class place a WinForms form in the shell's content area. The Window property
 * builds the form on first use, so GetWindow or Show creates it, while Hide and Refresh do nothing
 * before that. Close closes the form, drops it and then calls OnClose, so a later Show builds a
 * new form. AppShell stays null until Initialize or InitializeWithArguments sets it.
 */
using System.Windows.Forms;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// A content window whose content is a form made by the derived class.
	/// </summary>
	public abstract class FormContentWindow : IContentWindow
	{
		private IAppShell _appShell;
		private string _arguments;
		private Form _form;

		protected FormContentWindow()
		{
		}

		public string Name { get; set; }

		public bool EnableWhatsThisHelp { get; set; }

		protected IAppShell AppShell
		{
			get { return _appShell; }
		}

		protected abstract Form CreateContentWindow();

		protected virtual bool OnCanClose()
		{
			return true;
		}

		protected virtual void OnClose(bool formClosed)
		{
		}

		private Form Window
		{
			get
			{
				if (_form == null)
				{
					_form = CreateContentWindow();
					// HelpButton is set only when the form is built, so changing
					// EnableWhatsThisHelp afterwards does not affect a form that already exists.
					_form.HelpButton = EnableWhatsThisHelp;
				}
				return _form;
			}
		}

		public void Initialize(IAppShell appshell)
		{
			_appShell = appshell;
		}

		public void InitializeWithArguments(IAppShell appshell, string arguments)
		{
			_appShell = appshell;
			_arguments = arguments;
		}

		public string GetName()
		{
			return Name;
		}

		public string GetDocumentName()
		{
			// Null after a plain Initialize, which leaves the arguments unset.
			return _arguments;
		}

		public int GetWindow()
		{
			// Builds the form on the first call, since reading the handle needs it.
			return (int)Window.Handle;
		}

		public int GetIcon()
		{
			return -1;
		}

		public void Show()
		{
			Window.Show();
		}

		public void Hide()
		{
			if (_form != null)
			{
				_form.Hide();
			}
		}

		public void Refresh()
		{
			if (_form != null)
			{
				_form.Refresh();
			}
		}

		public bool CanClose()
		{
			return OnCanClose();
		}

		public bool CanHide()
		{
			return true;
		}

		public void Close()
		{
			bool formClosed = false;
			if (_form != null)
			{
				_form.Close();
				// A FormClosing handler can cancel Close and leave the form undisposed, so
				// IsDisposed tells OnClose whether the form really closed; the reference is
				// dropped either way.
				formClosed = _form.IsDisposed;
				_form = null;
			}
			OnClose(formClosed);
		}
	}
}
