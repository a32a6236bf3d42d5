using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Summary description for TaskFolder.
	/// </summary>
	public class TaskFolder : TaskFolderBase
	{
		#region Constructors

		public TaskFolder()
		{
			// does nothing
		}

		#endregion // end Constructors


		#region Base Class Implemenation

		/// <summary>
		/// A TaskInfo without a Name attribute gives an empty name, as GetAttribute returns an
		/// empty string.
		/// </summary>
		protected override void LoadFromXml()
		{
			// create XPathDocument
			StringReader reader = new StringReader(_xmlTaskDefinition);
			XPathDocument document = new XPathDocument(reader);
			XPathNavigator navigator = document.CreateNavigator();

			// Find all possible Shell Task elements
			XPathNodeIterator iter = navigator.Select("//TaskInfo");

			if (iter.MoveNext())
			{
				// Get by Attribute
				_name = iter.Current.GetAttribute("Name", String.Empty);
			}
			else
			{
				throw new InvalidOperationException(Strings.InvalidXmlTaskDefinition);
			}
			// LM-727850, is this a task menu item folder? (if Xml TaskFolder has IsTopLevelMenuItemFolder set to true)
			iter = navigator.Select("//TaskInfo/@IsTopLevelMenuItemFolder");
			if(iter.MoveNext())
			{
				// Any value other than "true", in any case, gives false; an absent attribute
				// leaves the default false.
				IsTopLevelMenuItemFolder = (iter.Current.Value.ToLower() == "true");
			}
		}
		
		/// <summary>
		/// Sub-elements load once; OnFolderContentsChanged resets the list so the next access
		/// reloads them from the XML.
		/// </summary>
		protected override void LoadSubElements()
		{
			if (_subTaskElements != null)
			{
                throw new InvalidOperationException(Strings.DoubleInitializingSubTasks);
			}
			
			_subTaskElements = new TaskElements();

			LoadSubElementsFromXml();
		}

		#endregion // end Base Class Implemenation

	}
}
