/*
 * Folder built in code from a provider name and ready-made task elements instead of an XML
 * definition. The XML hooks are empty and InitializeFolder does nothing, so Initialize(appshell)
 * succeeds here, although the shell is not stored.
 */
using System.CodeDom.Compiler;
using System.Windows.Forms;
using Sage.Diagnostics;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Summary description for TaskProviderFolder.
	/// </summary>
	public class TaskProviderFolder : TaskFolderBase
	{
		#region Constructors

		public TaskProviderFolder(string providerName, TaskElements elements)
		{
			// Set name
			ArgumentValidator.ValidateNonEmptyString(providerName, "providerName", this.GetType().Name);
			ArgumentValidator.ValidateNonNullReference(elements, "elements", this.GetType().Name);
			// With no shell set, the Name getter's custom-name lookup returns this provider name
			// as given, unless the task information service holds another name for this folder's
			// ID.
			Name = providerName;
			LoadTaskElements(elements);
		}

		#endregion // end Constructors

		#region operations

		private void LoadTaskElements(TaskElements elements)
		{
			// Filling _subTaskElements in the constructor means SubElements never calls
			// LoadSubElements for this folder.
			_subTaskElements = new TaskElements();

			// add them to our element list
			foreach (ITaskElement element in elements)
			{
				_subTaskElements.Add(element);
			}		
		}

		protected override void InitializeFolder()
		{
			// does nothing
		}

		#endregion // end operations

		#region Base Class Implemenation

		protected override void LoadFromXml()
		{
			// empty. 
		}
		
		protected override void LoadSubElements()
		{
			// empty. 
		}

		private void LogError(string errorMessage)
		{
			EventLogger.WriteMessage(this.GetType().Name, errorMessage, MessageType.Error);
		}

		#endregion // end Base Class Implemenation

	}
}
