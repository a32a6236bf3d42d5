/*
 * Defines a launchable task that opens a help file through the app shell. The path is stored as
 * assigned and passed through PathRegistrar.ResolveUrl each time it is read, checked or launched.
 * Loading from XML requires a HelpFile attribute and routes it through the HelpFile setter, which
 * disables the task with a not-found message instead of throwing when the file is missing. Saving
 * writes the path back in registered form.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using Sage.Configuration;
using Sage.Diagnostics;
using Sage.UI.WindowsAPI;

namespace Sage.UI.AppShell
{
	public class HelpFileTask : BaseTask
	{
		#region Private methods

		/// <summary>
		/// Name of the XML attribute that SetTaskHelpFile reads and GetHelpFileAttribute writes, so
		/// changing it stops previously saved task definitions from loading.
		/// </summary>
		private const string HELP_FILE_ATTRIBUTE = "HelpFile";

		/// <summary>
		/// Raw path as assigned, possibly in registered URL form; it stays null until HelpFile is
		/// set.
		/// </summary>
		private string _helpFile = null;

		#endregion

		#region HelpFileTask Constructors

		public HelpFileTask()
		{
		}
	
		#endregion

		#region HelpFileTask Properties

		public string HelpFile
		{
			get
			{
				return PathRegistrar.ResolveUrl(_helpFile);
			}
			set
			{
				// Validation runs before the field is assigned.
				ArgumentValidator.ValidateNonEmptyString(value, "helpFile", "HelpFileTask");

				_helpFile = value;

				// A missing file only disables the task, with a message naming the resolved path,
				// so a definition still loads when its file is gone.
				if (!File.Exists(PathRegistrar.ResolveUrl(_helpFile)))
				{
					this.SetEnabled(this, false, string.Format(Strings.FileNotFoundFormat, PathRegistrar.ResolveUrl(this._helpFile)));
				}
			}
		}
		#endregion

		#region BaseTask implementation

		protected override void ExecuteTask(ITaskReference outerTask)
		{
			// Resolved and checked again at launch, so a file deleted after loading makes the task
			// do nothing here.
			string helpFile = PathRegistrar.ResolveUrl(_helpFile);
			if (File.Exists(helpFile))
			{
				_appshell.LaunchHelp(helpFile);
			}
		}

		protected override void LoadFromXml(XmlNode taskNode)
		{
			// Load common properties.
			base.LoadFromXml(taskNode);

			SetTaskHelpFile(taskNode);
		}

		private void SetTaskHelpFile(XmlNode taskNode)
		{
			if (taskNode.Attributes.GetNamedItem(HELP_FILE_ATTRIBUTE) == null)
			{
				string error = string.Format(Strings.AttemptingToLoadXmlTaskDefinitionWithNoAttributeFormat, HELP_FILE_ATTRIBUTE);
				// The missing attribute is logged before the exception is thrown.
				EventLogger.WriteMessage("HelpFileTask", error, MessageType.Error); 	
			
				throw new ArgumentException(error, "taskDescription");
			}

			// Goes through the setter so loaded definitions get the same non-empty check and
			// missing-file disabling as direct assignment.
			this.HelpFile = taskNode.Attributes.GetNamedItem(HELP_FILE_ATTRIBUTE).Value;
		}

		#endregion

	#region Set Default Icon
		/// <summary>
		/// This function sets the default icon for this task (if actually is an application, it will get the application's icon)
		/// </summary>
		/// <remarks>This also sets it in the application's image list, and sets the BaseTask's IconIndex to the 
		/// correct value</remarks>
		protected virtual void SetDefaultIcon()
		{
			// Shell icons for the resolved file are registered as a pair when both load, or singly
			// when only one loads; if the file is absent or neither loads, the index of the
			// "Unavailable" image is used instead.
			System.Drawing.Icon small = null;
			System.Drawing.Icon large = null;

			try
			{
				bool loaded = false;

				if (this.HelpFile != null && System.IO.File.Exists(this.HelpFile))
				{
					small = Sage.UI.WindowsAPI.Shell32.GetShellSmallIcon(this.HelpFile);
					large = Sage.UI.WindowsAPI.Shell32.GetShellLargeIcon(this.HelpFile);
					string fileName = Path.GetFileName(this.HelpFile);

					if (small != null && large != null)
					{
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
					this._iconIndex = _appshell.ImageManager.IndexOfIcon ("Unavailable");
				}
			}
			catch (Exception eAny)
			{
				// Any failure is logged and swallowed, leaving _iconIndex unchanged.
				EventLogger.WriteMessage("HelpFileTask", eAny.Message, MessageType.Error); 
				//cannot resolve icons, do not stop app.
			}
			finally
			{
				// Both icons are disposed on every path, including when adding them to the image
				// list throws.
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

		#region ITask implementation

		protected override string GetTypeDescription()
		{
			string description = Strings.File;

			if (this.HelpFile != null)
			{
				description = string.Format(Strings.FileFormat, PathRegistrar.ResolveUrl(this.HelpFile));
			}

			return description;
		}

		protected override void WriteTaskInfoAttributes(XmlDocument taskDocument, XmlElement taskInfoElement)
		{
			base.WriteTaskInfoAttributes(taskDocument, taskInfoElement);
			taskInfoElement.Attributes.Append(GetHelpFileAttribute(taskDocument));
		}

		#endregion

		protected XmlAttribute GetHelpFileAttribute(XmlDocument taskDocument)
		{
			XmlAttribute helpFileAttribute = taskDocument.CreateAttribute(HELP_FILE_ATTRIBUTE);
			// HelpFile is already resolved here; RegisteredPathFromUrl turns it back into the
			// registered form for storage.
			helpFileAttribute.Value = PathRegistrar.RegisteredPathFromUrl(this.HelpFile);

			return helpFileAttribute;
		}
	}
}
