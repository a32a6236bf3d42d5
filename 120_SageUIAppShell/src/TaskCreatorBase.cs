/*
 * Base for factories that let the user pick a task. Initialize rejects a null shell, stores it,
 * and then loads the creator icon. TaskIcon hands out that icon's handle.
 */
using System;
using System.Drawing;

using Sage.UI.AppShell;
using Sage.UI.AppShellVBInterface;
using System.Reflection;

[assembly:CLSCompliant(true)]
namespace Sage.UI.AppShell 
{
	/// <summary>
	/// Base class for factories that let the user select a task to create.
	/// </summary>
	public abstract class TaskCreatorBase : IUserSelectTaskFactory
	{
		protected IAppShell _appshell = null;
		protected bool _allowReportParameters = false;
		protected Icon _creatorIcon;

		public abstract string TaskTypeDescription {get;}
		public abstract bool FileBasedTask {get;}
		public abstract string DefaultFolder {set;}
		
		public abstract bool IsFactoryTypeofTask(ITask task);

		public abstract ITask SelectTask(IntPtr parentWindowHandle);

		public void Initialize(IAppShell appshell)
		{
			// Ensure the parameter's not null.
			ValidateAppShell(appshell);

			_appshell = appshell;

			// This runs after _appshell is set, so an override of LoadIcon can use the shell.
			LoadIcon();
		}

		public IntPtr TaskIcon
		{
			get 
			{
				// Unless a subclass sets _creatorIcon, it stays null until Initialize calls
				// LoadIcon, and reading TaskIcon before then throws.
				return _creatorIcon.Handle;
			}
		}

		public bool AllowReportParameters
		{
			get { return _allowReportParameters; }
			set { _allowReportParameters = value; }
		}

		#region Private Methods
		private void ValidateAppShell(IAppShell appshell)
		{
			if (appshell == null)
			{
				string message = Strings.NullAppShellInterfacePassedToTaskCreator;
				throw new ArgumentNullException("appshell", message);
			}
		}

		protected virtual void LoadIcon()
		{
			Assembly assembly = Assembly.GetExecutingAssembly();        
			// The icon comes from a resource embedded in this assembly. If no resource has that
			// name, the stream is null and the Icon constructor throws.
			_creatorIcon = new Icon(assembly.GetManifestResourceStream("Sage.UI.AppShell.Res.Application.ico"));
		}
		#endregion		
	}
}
