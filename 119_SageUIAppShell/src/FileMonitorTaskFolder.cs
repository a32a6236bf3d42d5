using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using Sage.Configuration;
using Sage.Xml;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Summary description for FileMonitorTaskFolder.
	/// </summary>
	public class FileMonitorTaskFolder : FileSystemFolderBase
	{
		#region Fields

		/// <summary>
		/// Folder whose sub-elements are tasks built from the files in one directory, rebuilt when
		/// files are created or deleted there.
		/// </summary>
		private DirectoryInfo _folder;
		private bool _includeSubDirectories;

		/// <summary>
		/// Maps a file extension to the activation info for its task. Keys must match
		/// FileInfo.Extension exactly, so an Ext attribute needs the leading dot, e.g. ".txt".
		/// </summary>
		private readonly SortedList _fileMap;

		#endregion // end Fields

		#region Constructors

		public FileMonitorTaskFolder()
		{
			_fileMap = new SortedList();
		}

		/// <summary>
		/// For folders built in code: name, directory and file map come from the arguments instead
		/// of XML, and the map object is shared with the caller, not copied.
		/// </summary>
		internal FileMonitorTaskFolder(IAppShell appshell, string name, string folder, bool includeSubDirectories, SortedList
			fileMap)
		{
			_appshell = appshell;
			Name = name;
			_folder = new DirectoryInfo(folder);
			_includeSubDirectories = includeSubDirectories;
			_fileMap = fileMap;
			InitializeWatcher(folder);
		}
		#endregion // Constructors

		#region Base Class Implemenation

		protected override void LoadFromXml()
		{
			// create XPathDocument
			StringReader reader = new StringReader(_xmlTaskDefinition);
			XPathDocument document = new XPathDocument(reader);
			XPathNavigator navigator = document.CreateNavigator();

			// Find all possible Shell Task elements
			XPathNodeIterator iter = navigator.Select("//TaskInfo");

			if (!iter.MoveNext())
			{
				string message = string.Format(Strings.NoTaskInfoNodeInXmlTaskDefinitionFormat, this.Xml);
                throw new ArgumentException(message);
			}

			Name = XPathHelper.GetRequiredAttribute(iter, "Name");
			// Resolve the path
			string url = PathRegistrar.ResolveUrl(XPathHelper.GetRequiredAttribute(iter, "Folder"));
			// Checked here so a missing directory is reported with the task definition instead of
			// failing inside the FileSystemWatcher constructor.
			if (!Directory.Exists(url))
			{
				throw new DirectoryNotFoundException(String.Format(Strings.SpecifiedFolderDoesNotExistFormat, Xml));
			}

			_folder = new DirectoryInfo(url);
			InitializeWatcher(url);
			// Convert.ToBoolean accepts only "true" or "false", in any case; any other text throws
			// FormatException.
			_includeSubDirectories = Convert.ToBoolean(XPathHelper.GetRequiredAttribute(iter, "UseSubFolders"));


			// Now find all the file extensions that this folder watches and create task info with
			// the given information
			iter = navigator.Select("//TaskInfo/FileMap/File");

			while (iter.MoveNext())
			{
				try
				{
					// A bad File entry is skipped, including a second entry for an extension
					// already mapped (SortedList.Add throws), so the first entry for an extension
					// wins.
					AddFileTypeToFileMap(iter);
				}
				catch (Exception ex)
				{// if it fails skip it for now
				}
			}
		}

		private void AddFileTypeToFileMap(XPathNodeIterator fileIter)
		{
			// get extension
			string extension = XPathHelper.GetRequiredAttribute(fileIter, "Ext");

			// Check for a null or empty string
			if (extension != null && extension != String.Empty)
			{
				// Throws when ActivationType is unknown or its required attributes are missing;
				// the caller then skips the entry.
				TaskActivationInfo activationInfo = CreateTaskActivationInfo(fileIter);
				_fileMap.Add(extension, activationInfo);
			}
		}

		protected TaskActivationInfo CreateTaskActivationInfo(XPathNodeIterator itr)
		{
			
			string activationType = XPathHelper.GetRequiredAttribute(itr, "ActivationType");

			// These don't necessarily always have to be filled in depending on activation type
			string assembly = null;
			string type = null;
			string progId = null;


			if (XPathHelper.AttributeExists(itr, "Assembly"))
			{
				assembly = XPathHelper.GetRequiredAttribute(itr, "Assembly");
			}

			if (XPathHelper.AttributeExists(itr, "Type"))
			{
				type = XPathHelper.GetRequiredAttribute(itr, "Type");
			}

			if (XPathHelper.AttributeExists(itr, "ProgID"))
			{
				progId = XPathHelper.GetRequiredAttribute(itr, "ProgID");
			}

			return new TaskActivationInfo(activationType, assembly, type, progId);
		}

		/// <summary>
		/// Builds the list from the directory on first access. OnFolderContentsChanged clears it so
		/// the next access rebuilds instead of hitting the double-load check.
		/// </summary>
		protected override void LoadSubElements()
		{
			if (_subTaskElements != null)
			{
                throw new InvalidOperationException(Strings.DoubleInitializingSubTasks);
			}

			_subTaskElements = new TaskElements();

			if (_folder == null)
			{
				throw new InvalidOperationException(Strings.FolderHasNotBeenInitialized);
			}

			// Get files
			foreach (FileInfo info in _folder.GetFiles())
			{
				// Only files directly in the folder; subdirectories become child folders below.
				LoadFile(info);
			}

			// Get any folders if we have been instructed to do so
			if (_includeSubDirectories == true)
			{
				foreach (DirectoryInfo dirInfo in _folder.GetDirectories())
				{
					LoadFolder(dirInfo);
				}
			}
		}

		private void LoadFile(FileInfo file)
		{
			// Any failure while creating or initializing a task leaves that file out of the list
			// without reporting it.
			try
			{
				// First check the app extensions file map to see if we can handle this thing.
				if ( _fileMap.Contains(file.Extension) )
				{
					// found it so lets create the task
					TaskActivationInfo actInfo = (TaskActivationInfo)_fileMap[file.Extension];
					// Only IDocumentBasedTask and ExternalTask receive the file path; other task
					// types are added as created.
					ITaskElement element = actInfo.CreateTask();

					// Initialize the task in the correct way
					if (element is IDocumentBasedTask)
					{
						((IDocumentBasedTask)element).Initialize(_appshell, file.FullName);
					}
					else if (element is ExternalTask)
					{
						((ExternalTask)element).Initialize(_appshell, file.FullName, "");
					}

					// Check for and add policies to the task
					BaseTask task = element as BaseTask;
					if (task != null)
					{
						ArrayList policies = CreatePoliciesForFileType(file.Extension);
						foreach (ITaskPolicy policy in policies)
						{
							task.AppendPolicy(policy);
						}
						task.ApplyPolicies();
					}

					// add it to the list of files we found
					_subTaskElements.Add(element);
				}
			}
			catch (Exception ex)
			{
				// Do Nothing Yet
			}
		}

		/// <summary>
		/// Policies come from TaskPolicy elements one level below the matching File element. The
		/// definition is parsed again for each file.
		/// </summary>
		private ArrayList CreatePoliciesForFileType(string extension)
		{
			ArrayList policies = new ArrayList();

			// Find the xml for policies for this item
			string xpath = String.Format("//FileMap/File[@Ext='{0}']/*/TaskPolicy", extension);
			XmlDocument doc = new XmlDocument();
		    doc.Load(new StringReader(_xmlTaskDefinition));

			XmlNodeList nodes = doc.SelectNodes(xpath);

			// enumerate and create policies
			foreach( XmlNode xmlNode in nodes )
			{
				ITaskPolicy policy = (ITaskPolicy) Sage.Activation.TypeFactory.CreateObject(xmlNode);
				//if policy has an action set it.
				XmlNode xmlAction = xmlNode.Attributes.GetNamedItem("Action", "");
				// Action is optional; without it the policy keeps its own default.
				if(xmlAction != null)
				{
					policy.Action = xmlAction.Value;
				}

				// init policy from xml
				XmlNode policyInfoNode = xmlNode.SelectSingleNode("PolicyInfo");
				if (policyInfoNode != null)
				{
					policy.InitializeFromXml(_appshell, policyInfoNode.OuterXml);
				}

				// append to list
				policies.Add(policy);
			}

			return policies;
		}

		/// <summary>
		/// The child reuses this folder's XML with Name and Folder rewritten, so it gets the same
		/// file map, policies and UseSubFolders, and the recursion continues down the tree.
		/// </summary>
		private void LoadFolder(DirectoryInfo folderInfo)
		{
			// Get my xml and put in a helper
			XmlAttributeWriter helper = new XmlAttributeWriter(Xml);

			// Write Name Attributes
			helper.WriteAttribute("//TaskInfo", "Name", folderInfo.Name);

			// Write Folder Attributes
			helper.WriteAttribute("//TaskInfo", "Folder", folderInfo.FullName);

			// Create a new folder
			FileMonitorTaskFolder child = new FileMonitorTaskFolder();

			// Init from xml
			child.InitializeFromXml(_appshell, helper.ToString());

			// add to list
			_subTaskElements.Add(child);
		}

		/// <summary>
		/// Only Created and Deleted events reload the folder; Changed fires for edits to existing
		/// files, which do not alter the set of tasks.
		/// </summary>
		protected override void OnFolderChanges(object sender, FileSystemEventArgs arguments)
		{
			// if it is a changed event then the folder contents did not really change
			if (arguments.ChangeType != WatcherChangeTypes.Changed)
				OnFolderContentsChanged();
		}
		#endregion // end Base Class Implementation
	}
}
