/*
 * Runs a modal reports manager for one application. Loading from XML records the Application
 * attribute and the task's icon. Executing builds a data manager for that application, hands it to
 * a detail panel and a report tree, and shows them in a data setup form with add, delete, move and
 * print actions. Each time the tree raises ListRfreshed, a ReportMenuChange message is broadcast
 * on the shell's message board.
 */
using System;
using System.Xml;
using System.Windows.Forms;

using Sage.UI.AppShell;

using Sage.Messaging;

using Sage.Graphics;

using Sage.Windows.Forms.CompositeControls;
using Sage.Presentation.Reporting;

namespace Sage.ApplicationServices.UI.Desktop
{
	/// <summary>
	/// Summary description for ReportManagerTask.
	/// </summary>
	public class ReportManagerTask : BaseTask
	{
		protected readonly string APP_ABBREVIATION_ATTRIBUTE = "Application";
        /// <summary>
        /// Stays null when the Application attribute is absent, and is passed to the data manager
        /// as it is.
        /// </summary>
        private string _appOrigin;

        protected readonly string RptMnuMessage = "ReportMenuChange";
        protected readonly string RptMessageFormat = "TaskStarted:{0}";

        public ReportManagerTask()
        {
        }
            
        #region BaseTask Overrides

        protected override void InitializeTask()
        {
            //do nothing - vtable fun
        }

		protected override string GetTypeDescription()
		{
			return string.Empty;
		}

		protected override void LoadFromXml(XmlNode taskNode)
		{
			base.LoadFromXml (taskNode);
            //look for the app name attribute (overwrites setting entered in parent class;
            //we are doing the save for at this level because the appname attribute is critical
            //in determining the packages and company for which the report manager will list
            //reports
			SetAppAbbreviation(taskNode);
            // The icon index is looked up by name in the shell's image manager after base loading.
            _iconIndex = _appshell.ImageManager.IndexOfIcon("SolvinorTask");
		}

		private void SetAppAbbreviation(XmlNode taskNode)
		{
			XmlNode appNameAttribute= taskNode.Attributes.GetNamedItem(APP_ABBREVIATION_ATTRIBUTE);
			if (appNameAttribute!= null)
			{
				_appOrigin= appNameAttribute.Value;
			}

		}

		protected override void WriteTaskInfoAttributes (XmlDocument taskDocument, XmlElement taskInfoElement)
		{
			base.WriteTaskInfoAttributes (taskDocument, taskInfoElement);
		}

		protected override void ExecuteTask(ITaskReference outerTask)
		{
			if (CanTaskExecute())
			{
                // This one data manager instance is shared by the panel, the tree and the form.
                IDataManager dataManager = new ReportManagerDataManager(_appOrigin, _appshell);
                
                ReportDetailPanel rdp = new ReportDetailPanel();
                rdp.Initialize(dataManager);

                ReportListTreeView rptTreeView = new ReportListTreeView();
                rptTreeView.Initialize(dataManager);
                // The handler is attached before the form is shown, so refreshes made while the
                // dialog is open trigger the broadcast.
                rptTreeView.ListRfreshed += new EventHandler<EventArgs>(list_ListRfreshed);

                 DataSetupForm dsf = new Sage.Windows.Forms.CompositeControls.DataSetupForm();
                dsf.WindowTitle = "Reports Manager";
                dsf.DetailHeader = "Report Detail";
                dsf.DisplayAddButton = true;
                dsf.DisplayCopyButton = false;
                dsf.DisplayDeleteButton = true;
                dsf.Initialize("Report", rptTreeView, rdp, dataManager);

                // These buttons are added after Initialize and call the tree's own handlers.
                dsf.AddButtonToListToolStrip("Move", rptTreeView.OnMove);
                dsf.AddButtonToListToolStrip("Print", rptTreeView.OnPrint);

                // Blocks until the form is closed.
                dsf.ShowDialog();
			}
		}

        void list_ListRfreshed(object sender, EventArgs e)
        {
            // load reports menu
            MessageTypeDescriptor mtd = new MessageTypeDescriptor(RptMnuMessage);
            // Only the message type descriptor's XML is sent; no report data goes with it.
            _appshell.BroadcastMessageBoard.SendMessage(mtd.Xml, _appshell);
        }

		protected override bool CanTaskExecute()
		{
			return base.CanTaskExecute ();
		}

		#endregion

	}
}
