/*
 * Turns one LinkItem XML element into the matching LinkItem subclass, chosen by its LinkType
 * attribute: Task, Navigation or HtmlHelp. Task elements are first adjusted in place so report and
 * inquiry names carry a suffix, then loaded through a LoadTask to get their enabled and visible
 * state and task ID. Navigation and HTML help items read their attributes from the element's first
 * child. Any failure, including a missing attribute, is shown in a message box and yields null, so
 * callers must check the result.
 */
using System.Xml;
using System.Windows.Forms;
using Sage.UI.AppShell;
using Sage.UI.Help;
using HelpProvider = Sage.UI.Help.HelpProvider;
using Sage.AOF;


namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for LinkItemFactory.
	/// </summary>
	public class LinkItemFactory
	{
		private const string REPORT_STRING = " Report";
		private const string INQUIRY_STRING = " Inquiry";

		private const string LINK_TYPE_KEY = "LinkType";
		private const string TASK_TYPE = "Task";
		private const string NAVIGATION_TYPE = "Navigation";
		private const string HELP_TYPE = "Help";
		private const string HTML_HELP_TYPE = "HtmlHelp";
		private const string SHORT_NAME_KEY = "ShortName";
		private const string LINK_NAME_KEY = "LinkName";
		private const string FOLDER_PATH_KEY = "FolderPath";
		private const string HELP_KEYWORD_KEY = "HelpKeyword";
		private const string HELP_FILE_KEY = "HelpFile";
		private const string TS_DESKTOP_TASKS = "tsDesktopTasks";
        private const string ASSEMBLY_KEY = "Assembly";
		private const string WSREPORT_TYPE = "WSReport";
		private const string WSINQUIRY_TYPE = "WSInquiry";
		private const string WINDOW_STRATEGY_KEY = "WindowStrategy";

        private IAppShell _appShell;


		public LinkItemFactory(IAppShell appShell)
		{
			_appShell = appShell;
		}

		public LinkItem CreateLinkItem(XmlNode linkItemNode)
		{
			// Same as the two-argument form with no help provider, so any HTML help link built
			// here opens in a popup window.
			return CreateLinkItem(linkItemNode, null);
		}

		public LinkItem CreateLinkItem(XmlNode linkItemNode, HelpProvider helpProvider)
		{
			try
			{
				LinkItem currentLink = null;
				XmlAttributeCollection linkAttributes = linkItemNode.Attributes;
				XmlNode linkType = linkAttributes.GetNamedItem(LINK_TYPE_KEY);

				// A missing LinkType attribute makes linkType null, and the resulting
				// NullReferenceException lands in the catch below like any other failure.
				string sLinkType = linkType.InnerText;

				switch (sLinkType)
				{
					case TASK_TYPE:
						// Must run before _CreateTaskLinkItem, because it rewrites ShortName in
						// the node and the task item then reads both its Text and its Link XML
						// from that node.
						_SetupReportsInquiriesTask(linkItemNode);
						currentLink = _CreateTaskLinkItem(linkItemNode);
						break;
					case NAVIGATION_TYPE:
						currentLink = _CreateNavigationLinkItem(linkItemNode.FirstChild);
						break;
					case HTML_HELP_TYPE:
                        currentLink = _CreateHtmlHelpLinkItem(linkItemNode.FirstChild, helpProvider);
						break;
					default:
						// Any other LinkType value ends up here and, through the catch, becomes a
						// message box and a null return.
						throw new System.InvalidOperationException(
							"TaskLinkFactory.CreateLinkItem() Invalid LinkType: " + sLinkType);
				}

				return currentLink;
			}
			catch (System.Exception exc)
			{
				MessageBox.Show("Exception in CreateLinkItem: " + exc.Message);
			}
			return null;
		}

		private LinkItem _CreateTaskLinkItem(XmlNode taskLinkItemNode)
		{
			TaskLinkItem taskLinkItem = new TaskLinkItem();

			XmlNode integrationPointNode = taskLinkItemNode.FirstChild;

			taskLinkItem.Text = integrationPointNode.LastChild.Attributes.GetNamedItem(SHORT_NAME_KEY).InnerText;
			taskLinkItem.Link = taskLinkItemNode.InnerXml;  // If it's a TaskLinkItem, then the node's inner XML is passed in

			// Load the Task if possible
			LoadTask launchTask = new LoadTask();
			launchTask.TaskXml = taskLinkItem.Link;
			launchTask.AppShell = _appShell;

			WorkingSet workingSet = new WorkingSet();

			// Enabled, Visible and TaskID are copied from the LoadTask after this activation with
			// a fresh working set. The list box skips items whose Visible comes back false.
			launchTask.Activate(workingSet);

			taskLinkItem.Enabled = launchTask.Enabled;
			taskLinkItem.Visible = launchTask.Visible;

			taskLinkItem.TaskID = launchTask.TaskID;

			return taskLinkItem;
		}

		private LinkItem _CreateNavigationLinkItem(XmlNode navNode)
		{
			NavigationLinkItem navLinkItem = new NavigationLinkItem();

			navLinkItem.Text = navNode.Attributes.GetNamedItem(LINK_NAME_KEY).InnerText;
			navLinkItem.Link = navNode.Attributes.GetNamedItem(FOLDER_PATH_KEY).InnerText;

			return navLinkItem;
		}

		private LinkItem _CreateHtmlHelpLinkItem(XmlNode htmlHelpNode, HelpProvider helpProvider)
		{
			HtmlHelpLinkItem htmlLinkItem = new HtmlHelpLinkItem(helpProvider);

			// LinkName, HelpKeyword and HelpFile are all required on the first child. A missing
			// one throws, and the whole item is dropped.
			htmlLinkItem.Text = htmlHelpNode.Attributes.GetNamedItem(LINK_NAME_KEY).InnerText;
			htmlLinkItem.Link = htmlHelpNode.Attributes.GetNamedItem(HELP_KEYWORD_KEY).InnerText;
			htmlLinkItem.HelpFile = htmlHelpNode.Attributes.GetNamedItem(HELP_FILE_KEY).InnerText;

			return htmlLinkItem;
		}

		/// <summary>
		/// Example: under an integration point whose Assembly is tsDesktopTasks, a ShortName of
		/// "Payroll Register" with WindowStrategy WSReport becomes "Payroll Register Report", and
		/// with WSInquiry it gets " Inquiry" instead. A name already ending in the suffix, or a
		/// missing WindowStrategy, is left as is.
		/// </summary>
		private void _SetupReportsInquiriesTask(XmlNode taskLinkItemNode)
		{
			XmlNode integrationPointNode = taskLinkItemNode.FirstChild;

			// Check to see if integration point is tsDesktopTasks
			if (TS_DESKTOP_TASKS ==
				integrationPointNode.Attributes.GetNamedItem(ASSEMBLY_KEY).InnerText)
			{
				XmlNode tsDesktopTaskNode = integrationPointNode.LastChild.Attributes.GetNamedItem(WINDOW_STRATEGY_KEY);
				if (tsDesktopTaskNode != null)
				{
					// Check to see if it's a report; if so, does it have " Report" appended to the end already?
					if (WSREPORT_TYPE == tsDesktopTaskNode.InnerText &&
						!integrationPointNode.LastChild.Attributes.GetNamedItem(SHORT_NAME_KEY).InnerText.EndsWith(REPORT_STRING))
					{
						integrationPointNode.LastChild.Attributes.GetNamedItem(SHORT_NAME_KEY).InnerText += REPORT_STRING;
					}
					else if (WSINQUIRY_TYPE == tsDesktopTaskNode.InnerText &&
						!integrationPointNode.LastChild.Attributes.GetNamedItem(SHORT_NAME_KEY).InnerText.EndsWith(INQUIRY_STRING))
					{
						// Check to see if it's a inquiry; if so, does it have " Inquiry" appended to the end already?
						integrationPointNode.LastChild.Attributes.GetNamedItem(SHORT_NAME_KEY).InnerText += INQUIRY_STRING;
					}
				}
			}
		}
	}
}
