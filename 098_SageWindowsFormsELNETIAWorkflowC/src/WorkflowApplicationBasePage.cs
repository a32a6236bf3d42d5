using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.UI.AppShell;
using Sage.Data.AOF;
using Sage.Data.ELNETIA;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// The base of the module workflow pages: the diagram on the left, and on the right the
	/// "Reports and Inquiries" and "Assistance" link lists, each in its own container that the list
	/// sizes to its links. The working set reference is the shell, which the links post to.
	/// </summary>
	public class WorkflowApplicationBasePage : Sage.Windows.Forms.UIElementsBase
	{
		protected Panel conReportsAndInquiries;
		protected Panel conAssistance;
		protected TaskLinkListBox llbReportsAndInquiries;
		protected TaskLinkListBox llbAssistance;
		private Sage.UI.Help.HelpProvider _helpProvider = new Sage.UI.Help.HelpProvider();

		public WorkflowApplicationBasePage()
		{
		}

		public WorkflowApplicationBasePage(object objReference) : base(objReference)
		{
			BackColor = Color.White;
			Size = new Size(879, 560);
			conReportsAndInquiries = Container("Reports and Inquiries", 20, out llbReportsAndInquiries);
			conAssistance = Container("Assistance", 200, out llbAssistance);
		}

		/// <summary>
		/// The company connection of the shell's session, which the pages ask the services on.
		/// </summary>
		protected IConnectionInfo ConnectionInfo
		{
			get { return CurrentConnectionInfo.GetAccountingInfo(); }
		}

		private Panel Container(string title, int top, out TaskLinkListBox links)
		{
			Panel container = new Panel { Location = new Point(640, top), Size = new Size(230, 160), BorderStyle = BorderStyle.FixedSingle };
			Label header = new Label { Text = title, Dock = DockStyle.Top, Height = 25, Font = new Font("Arial", 9F, FontStyle.Bold), ForeColor = Color.Black };
			Panel body = new Panel { Dock = DockStyle.Fill };
			links = new TaskLinkListBox(_helpProvider) { Dock = DockStyle.Fill, AppShell = WorkingSetReferenceAsObject as IAppShell };
			body.Controls.Add(links);
			container.Controls.Add(body);
			container.Controls.Add(header);
			Controls.Add(container);
			return container;
		}
	}
}
