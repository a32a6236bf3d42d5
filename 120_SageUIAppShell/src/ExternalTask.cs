using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Sage.Configuration;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Class to represent an external process to be launched from the AppShell.
	/// </summary>
	[ComVisible(false)]
	public class ExternalTask : BaseTask
	{
		#region Private data & methods

		private string _process = null;
		private string _arguments = null;
		private string _workingDirectory = null;

        /// <summary>
        /// Upper bound, in milliseconds, on waiting for the started process to become idle before
        /// returning.
        /// </summary>
        private readonly int INPUT_IDLE_DURATION = 3000; // ms

	#region FindExecutable
		/// <summary>
		/// This function is a wrapper around FindExecutable() in the Shell32 dll(Windows SDK)
		/// </summary>
		/// <param name="fileAndPath">The file for which to query.  Can be a directory path with no file for default program (associated with a directory's type)</param>
		/// <param name="dir">Working directory for execution (not currently used)</param>
		/// <param name="strExe">Return parameter for the file path of the associated executable</param>
		/// <returns>The value of the executable instance handle (int) on success</returns>
		/// <remarks>
		/// Possible Return Codes:
		/// 0		The operating system is out of memory or resources.
		/// 2		The specified file was not found.
		/// 3		The specified path was not found.
		/// 5		The operating system denied access to the specified file.
		/// 8		There was not enough memory to complete the operation.
		/// 11		The specified file is not an application <===(this one is returned when navigating to a directory only, this should be ok)
		/// 27		The file name association is incomplete or invalid.
		/// 28		The DDE transaction timed out.
		/// 29		The DDE transaction failed.
		/// 30		The DDE transaction was busy.
		/// 31		There is no application associated with the given file name extension. This error will also be returned if you attempt to print a file that is not printable.
		/// 32		The specified dynamic-link library (DLL) was not found.
		/// 
		/// Return Codes that are not in the above, probably have the following meaning:
		/// 1		Error Determining executable file
		/// 4       Ambiguous call operation (Multiple program associations exist for specifed doc)
		///	6		Error Locating default program associated with the file ("specified DLL not found" - for .ini)
		/// 7		Error: The specified default program is invalid
		/// 9		Error loading referenced file in default app (ex:, double-clicking an ini, or executable might get you this)
		///	10		Error: Bad path, probably a .ini without a name (just an extension) or a .cab, prob not an executable
		/// 13		Ambiguous windows call, Multiple programs owning the file attempting to load it, invoke "open with" function to get list of valid progs for the file(docs would suggest we could handle with a DDE call)
		/// 15		Failed to launch an document with a bad path and a blank or invalid association ("default app") specified.  Seems to do do with the .dll file type.
		/// </remarks>
		[DllImport("Shell32.dll", EntryPoint = "FindExecutable")]
		private static extern int FindExecutable(string fileAndPath, string dir, System.Text.StringBuilder strExe);
	#endregion

		#endregion

		#region ExternalProcessTask Constructors

		public ExternalTask()
		{
		}

		#endregion

		#region Properties

		public static int MAX_PROCESS_LENGTH = 2000;		/* maximum length process argument to the new process. */
		
		public static int MAX_ARGUMENTS_LENGTH = 2000;	/* maximum length for arguments to the new process. */

		public string Process 
		{ 
			get
			{ 
				string strProcess = _process;

				if (strProcess != null && strProcess.Length > 0)
				{
					strProcess = PathRegistrar.ResolveUrl(strProcess);
				}

				return strProcess; 
			}
			set
			{
				// An empty or null process is rejected outright; the length limit is checked
				// before any lookup work is done.
				if (value == null || value.Length == 0)
				{
					string error = Strings.EmptyOrNullProcessStringPassedToExternalTask;
					
					throw new ArgumentNullException("value", error);
				}

				if (value.Length > MAX_PROCESS_LENGTH)
				{
					string error = string.Format(Strings.InvalidProcessStringPassedToExternalTaskFormat, MAX_PROCESS_LENGTH);

					throw new ArgumentOutOfRangeException("value", MAX_PROCESS_LENGTH, error);
				}

				// The stored value is the result of the app lookup, not the raw input, and
				// validation may disable the task as a side effect.
				_process = AppLookup.GetAppNameAndPath(value);
				ValidateProcess();
			} 
		}

		public string Arguments 
		{ 
			get { return _arguments; }
			set
			{
				// Null arguments are allowed; only an overlong string is rejected.
				if (value != null && value.Length > MAX_ARGUMENTS_LENGTH)
				{
					string error = string.Format(Strings.InvalidProcessArgumentsStringPassedToExternalTaskFormat, MAX_ARGUMENTS_LENGTH);

					throw new ArgumentOutOfRangeException("value", MAX_ARGUMENTS_LENGTH, error);
				}

				_arguments = value;
			}
		}

		public string WorkingDirectory 
		{
			get 
			{ 
				string workingDirectory = _workingDirectory; 

				if (workingDirectory != null && workingDirectory.Length > 0)
				{
					// This special token, matched case-insensitively, maps to the shell's data
					// folder from the global store; if that entry is absent the token string
					// itself is returned unchanged.
					if (string.Compare(workingDirectory, "tsPath://Accounting.DataFolder", true) == 0)
					{
						string dataFolderKey = string.Format("{0}DataFolder", _appshell.ID);

						if (_appshell.GlobalDataStore.Contains(dataFolderKey))
						{
							workingDirectory = (string)_appshell.GlobalDataStore.GetData(dataFolderKey);
						}
					}
					else
					{
						workingDirectory = PathRegistrar.ResolveUrl(workingDirectory);
					}
				}

				return workingDirectory; 
			}
			set
			{
				_workingDirectory = value;
			}
		}

		#endregion

		#region ExternalProcessTask Methods

		/// <summary>
		/// <see cref="ITask.Initialize"/>.
		/// </summary>
		public void Initialize(IAppShell appShell, string process, string argument)
		{
			// Process is assigned before Initialize so that InitializeTask can derive the names
			// and icon from it.
			Process = process;
			Arguments = argument;

			Initialize(appShell);
		}

		#endregion

		#region BaseTask implementation

		protected override void InitializeTask()
		{
			SetDefaultIcon();

			if (Process != null)
			{
				// Names are only defaulted when empty, so names loaded from XML are kept.
				if (ShortName == string.Empty)
				{
					ShortName = System.IO.Path.GetFileNameWithoutExtension(Process);
				}
				if (LongName == string.Empty)
				{
					LongName = System.IO.Path.GetFileName(Process);
				}
			}
		}

		protected virtual string ProcessAttributeName
		{
			get { return "Process"; }
		}

		protected virtual string ArgumentsAttributeName
		{
			get { return "Arguments"; }
		}

		protected virtual string WorkingDirectoryAttributeName
		{
			get { return "WorkingDirectory"; }
		}

		protected override string GetTypeDescription()
		{
			string description = Strings.File;

			if (this._process != null)
			{
				// The extension test is case-insensitive; only .exe is described as an application
				// and everything else as a file.
				if (Path.GetExtension(this._process).ToLower() == ".exe")
				{
					description = string.Format(Strings.ApplicationFormat, PathRegistrar.ResolveUrl(this._process));
				}
				else
				{
					description = string.Format(Strings.FileFormat, PathRegistrar.ResolveUrl(this._process));
				}
			}

			return description;
		}

		protected override void LoadFromXml(XmlNode taskNode)
		{
			// Load common properties.
			base.LoadFromXml(taskNode);

			SetTaskProcess(taskNode);
			SetTaskArgument(taskNode);
			SetTaskWorkingDirectory(taskNode);
		}

		protected override void WriteTaskInfoAttributes(XmlDocument taskDocument, XmlElement taskInfoElement)
		{
			base.WriteTaskInfoAttributes(taskDocument, taskInfoElement);

			taskInfoElement.Attributes.Append(GetProcessAttribute(taskDocument));
			taskInfoElement.Attributes.Append(GetArgumentsAttribute(taskDocument));
			taskInfoElement.Attributes.Append(GetWorkingDirectoryAttribute(taskDocument));
		}

		protected override void ExecuteTask(ITaskReference outerTask)
		{
			// Validation runs again at launch because the file or its association may have changed
			// since the task was loaded.
			if (CanTaskExecute())
			{
				SpawnNewTaskInstance(); // Launch the Process
			}
		}

		protected override bool CanTaskExecute()
		{
			return ValidateProcess() && base.CanTaskExecute();
		}


		protected virtual void SpawnNewTaskInstance()
		{
			if (VerifyApplicationNameAndArgs() == true)
			{
				System.Windows.Forms.Cursor currentCursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;

				try
				{

					// Exited is raised so TaskTerminationHandler can dispose the Process object
					// once the child ends.
					Process taskProcess = new Process();
					taskProcess.EnableRaisingEvents = true;
					taskProcess.Exited += new EventHandler(TaskTerminationHandler);

					taskProcess.StartInfo = CreateTaskInstanceStartInfo();
					
					BeforeTaskProcessStarted(taskProcess);

					if (taskProcess.Start())
					{
						AfterTaskProcessStarted(taskProcess);
					}
					else
					{
						TaskProcessFailedToStart(taskProcess);
					}
				}
				catch(System.ComponentModel.Win32Exception)
				{
					// Most likely not an executable (odds are this was a .docx so just ignore it
				}
				finally
				{
					// The previous cursor is restored even when starting the process throws.
					Cursor.Current = currentCursor;
				}
			}
			else
			{
				// Inform the user that they have tried to call an application that doesn't exist anymore.
				MessageBox.Show(string.Format(Strings.CannotLocateFileFormat, this.Process), this.ShortName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

        protected virtual void BeforeTaskProcessStarted(Process taskProcess)
        {
            // implement if needed.
        }

		protected virtual void AfterTaskProcessStarted(Process taskProcess)
		{
            try
            {
				// Sit and spin for a moment to keep MainWindow (aka LaunchBar) open until the child window opens
                taskProcess.WaitForInputIdle(INPUT_IDLE_DURATION); 
            }
            catch (InvalidOperationException)
            {
                // There is nothing safe we can do here, and it really isn't a serious issue.
            }
        }

		protected virtual void TaskProcessFailedToStart(Process taskProcess)
		{
            // implement if needed.
		}

		protected virtual bool VerifyApplicationNameAndArgs()
		{
			// Existing files and existing folders pass here, matching what IsRunnable accepts.
			return (Process != null && Process.Length > 0 && (File.Exists(Process) || Directory.Exists(Process)));
        }

		protected virtual ProcessStartInfo CreateTaskInstanceStartInfo()
		{
			string commandLineArgs = CreateTaskInstanceCommandLineArgs();
			string executable = Process;
			ProcessStartInfo startupInfo = new ProcessStartInfo(executable, commandLineArgs);
			// Shell execute is required both for the runas verb and for opening documents through
			// their associated program.
			startupInfo.UseShellExecute = true;

			if (executable.ToUpper().Contains("USES.EXE"))
			{
				// If the user is on Vista the file might need elevated rights.
				OperatingSystem osInfo = Environment.OSVersion;

				// Major version above 5 means Vista or later, where the runas verb triggers
				// elevation.
				if (osInfo.Version.Major > 5)
				{
					startupInfo.Verb = "runas";	// Elevates process to admin level
				}
			}

			if (WorkingDirectory != null) 
				startupInfo.WorkingDirectory = WorkingDirectory;

			return startupInfo;
		}

		protected virtual string CreateTaskInstanceCommandLineArgs()
		{
			return Arguments;
		}

		protected bool IsRunnable(string fileAndPath)
		{
			bool runnable = true;
			string fileType = Path.GetExtension(fileAndPath).ToUpper();

			// An extensionless existing folder is treated as runnable and left for the shell to
			// open.
			if (fileType == string.Empty && Directory.Exists(fileAndPath))
			{
				// It is a navigable existing directory.
				//Let the shell determine what application type is
				//associated with this directory.
				runnable = true;
			}
			else if (!File.Exists(fileAndPath))
			{
				SetEnabled(this, false, string.Format(Strings.FileNotFoundFormat, this.Process));
				runnable = false;
			}
			else if (fileType != ".EXE" && fileType != ".LNK")
			{
				// It is not an executable.  Verify that it has a program association (to launch it) according to the file settings in the operating system (FolderOptions Dialog)
				string dir = string.Empty;
				System.Text.StringBuilder strExe = new System.Text.StringBuilder(1024);
				// FindExecutable returns a value above 32 on success; 32 or less is an error code,
				// so both that and an empty executable path disable the task.
				int iExeHandle = FindExecutable(fileAndPath, dir, strExe);
				runnable =	(iExeHandle > 32 && strExe.ToString() != string.Empty);

				if (runnable == false)
				{
					// Errant Task, prevent it from running
					SetEnabled(this, false, string.Format(Strings.FileDoesNotHaveApplicationAssociationFormat, Path.GetFileName(fileAndPath)));
				}
			}

			return runnable;
		}

		private bool ValidateProcess()
		{
			// Validates the resolved path, so registered path URLs are checked against the real
			// file system location.
			return IsRunnable(PathRegistrar.ResolveUrl(_process));
		}

		private void SetTaskProcess(XmlNode taskNode)
		{
			// Process is mandatory in XML, while Arguments and WorkingDirectory are optional.
			if (taskNode.Attributes.GetNamedItem(ProcessAttributeName) == null)
			{
				string error = string.Format(Strings.AttemptingToLoadXmlTaskDefinitionWithNoAttributeFormat, ProcessAttributeName);

				throw new ArgumentException (error, "taskDescription");
			}

			Process = taskNode.Attributes.GetNamedItem(ProcessAttributeName).Value;
		}

		private void SetTaskArgument(XmlNode taskNode)
		{
			if (taskNode.Attributes.GetNamedItem(ArgumentsAttributeName) != null)
			{
				// The backing field is set directly, so the length limit in the Arguments setter
				// is not applied on load.
				_arguments = PathRegistrar.ResolveUrl(taskNode.Attributes.GetNamedItem(ArgumentsAttributeName).Value);
			}
		}
	
		private void SetTaskWorkingDirectory(XmlNode taskNode)
		{
			if (taskNode.Attributes.GetNamedItem(WorkingDirectoryAttributeName) != null)
			{
				_workingDirectory = taskNode.Attributes.GetNamedItem(WorkingDirectoryAttributeName).Value;
			}
		}

		/// <summary>
		/// Default task handler the child process calls upon exit.
		/// </summary>
		protected virtual void TaskTerminationHandler(object sender, EventArgs e)
		{
			Process taskInstance = (Process)sender;
			taskInstance.Dispose();
			taskInstance = null;
		}

	#region Set Program Icon
		/// <summary>
		/// This function sets the default icon for this task (if actually is an application, it will get the application's icon)
		/// </summary>
		/// <remarks>This also sets it in the application's image list, and sets the BaseTask's IconIndex to the 
		/// correct value</remarks>
		protected virtual void SetDefaultIcon()
		{
			// With no image manager the icon index is left as it was.
			if (_appshell.ImageManager == null) return;

			System.Drawing.Icon small = null;
			System.Drawing.Icon large = null;

			try
			{
				bool loaded = false;

				if (this.Process != null && System.IO.File.Exists(this.Process))
				{
					small = Sage.UI.WindowsAPI.Shell32.GetShellSmallIcon(this.Process);
					large = Sage.UI.WindowsAPI.Shell32.GetShellLargeIcon(this.Process);
					string fileName = Path.GetFileName(this.Process);

					if (small != null && large != null)
					{
						// The icon handles are disposed in finally, so the image manager must take
						// its own copy of the images.
						this._iconIndex = _appshell.ImageManager.AddIconsToImageList(fileName, small.Handle, large.Handle);
						loaded = true;
					}
					else if (small != null)
					{
						this._iconIndex = _appshell.ImageManager.AddIconToImageList(fileName, small.Handle);
						loaded = true;
					}
					else if (large != null)
					{
						this._iconIndex = _appshell.ImageManager.AddIconToImageList(fileName, large.Handle);
						loaded = true;
					}
				}

				if (loaded == false)
				{
					// If no icon could be read, the shared "Unavailable" icon index is used
					// instead.
					this._iconIndex = _appshell.ImageManager.IndexOfIcon("Unavailable");
				}
			}
			catch (Exception)
			{
				//cannot resolve icons, do not stop app.
			}
			finally
			{
				if (small != null)
				{
					small.Dispose();
					small = null;
				}
				if (large != null)
				{
					large.Dispose();
					large = null;
				}

			}
		}

	#endregion

		protected XmlAttribute GetProcessAttribute(XmlDocument taskDocument)
		{
			XmlAttribute taskInfoAttribute = taskDocument.CreateAttribute(ProcessAttributeName);
			// The stored value is converted back to a registered path form so the saved XML does
			// not hold machine-specific paths.
			taskInfoAttribute.Value = PathRegistrar.RegisteredPathFromUrl(_process);

			return taskInfoAttribute;
		}

		protected XmlAttribute GetArgumentsAttribute(XmlDocument taskDocument)
		{
			XmlAttribute taskInfoAttribute = taskDocument.CreateAttribute(ArgumentsAttributeName);

			if (_arguments != null)
			{
				taskInfoAttribute.Value = PathRegistrar.RegisteredPathFromUrl(_arguments);
			}

			return taskInfoAttribute;
		}

		protected XmlAttribute GetWorkingDirectoryAttribute(XmlDocument taskDocument)
		{
			XmlAttribute taskInfoAttribute = taskDocument.CreateAttribute(WorkingDirectoryAttributeName);

			if (_workingDirectory != null)
			{
				// The working directory is saved exactly as entered, so the data folder token
				// survives a save and reload.
				taskInfoAttribute.Value = _workingDirectory;
			}

			return taskInfoAttribute;
		}

		#endregion
	}
}
