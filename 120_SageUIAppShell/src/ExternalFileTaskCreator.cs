using System.IO;
using System.Windows.Forms;
using Sage.UI.WindowsAPI;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Class representing an OpenFileDailog that is used to
	/// set the properties for an external file task.  This class
	/// only provides the user input for an external file task that is
	/// not a known crystal report.
	///
	/// For this to work correctly the TaskTypeDefinition must be updated
	/// in the launchbar options, as well as on the main desktop so
	/// that the users definition is updated.
	/// </summary>
	public class ExternalFileTaskCreator : TaskCreatorBase
    {
		#region Private data

		private string _defaultFolder = null;

		#endregion

		#region ITaskCreator implementation

		public override string TaskTypeDescription
		{
			get { return Strings.FileOrApplication; }
		}

		public override bool FileBasedTask
		{
			get { return true; }
		}

		public override string DefaultFolder
		{ 
			set
			{
				_defaultFolder = value;
			} 
		}

		/// <summary>
		/// The exact type is compared, so subclasses of ExternalTask are not counted as this
		/// factory's type.
		/// </summary>
		public override bool IsFactoryTypeofTask(ITask task)
		{
			bool isFactoryType = false;
			
			if (task.GetType() == typeof(ExternalTask))
			{
				isFactoryType = true;
			}

			return isFactoryType;
		}

		public override ITask SelectTask(System.IntPtr parentWindowHandle)
		{
			ITask newTask = null;
			OpenFileDialog selector = new OpenFileDialog();

			selector.Title = Strings.SelectFileOrApplication;
			// Shortcuts are returned as the .lnk path itself, not their target, so the task
			// launches the link.
			selector.DereferenceLinks = false;	/* Do not return linked path if one of the files is a ShellLink */
			selector.Filter = Strings.AllFilesApplicationsFilter;

			HostedAppSettings settings = new HostedAppSettings(_appshell);

            // An explicitly supplied folder wins; a null or empty one falls back to the last
            // folder remembered in the settings.
            selector.InitialDirectory = (_defaultFolder != null && _defaultFolder != string.Empty) ? _defaultFolder : settings.LastExternalFileLocation;
            Win32Window parent = new Win32Window(parentWindowHandle.ToInt32());
            if (selector.ShowDialog(parent) == DialogResult.OK)
            {
                // The folder is remembered only when the user confirms a file, so cancelling
                // leaves the stored location unchanged.
                settings.LastExternalFileLocation = Path.GetDirectoryName(selector.FileName);

                ITaskFactory taskFactory = new FileExtensionTaskFactory();
                taskFactory.Initialize(_appshell);
                newTask = taskFactory.CreateTaskReference(selector.FileName);
            }
            
			return newTask;
		}

		#endregion
	}
}
