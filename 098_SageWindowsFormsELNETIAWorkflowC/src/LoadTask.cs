/*
 * Agent that, when activated, resolves a task either from a provider file plus task ID or from
 * task XML, using a TaskReferenceFactory bound to the shell, and records whether that task is
 * enabled and visible. Callers set AppShell and the task properties before activation and read
 * Enabled and Visible afterwards. Activation errors are shown in a message box and marked handled.
 */
using Sage.UI.AppShell;
using Sage.AOF;
using System.Data;
using Sage.AOF.Attributes;
using Sage.AOF.Serialization;
using Sage.Business.AOF;
using Sage.Data.AOF;
using Sage.Messaging;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.XPath;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for LoadTask.
	/// </summary>
	public class LoadTask : Sage.AOF.Agent
	{
        /// <summary>
        /// Used both to resolve the provider folder over the message board and to create tasks from
        /// a provider.
        /// </summary>
        private const string PROVIDER_KEY = "Sage 300 Construction and Real Estate";
        /// <summary>
        /// XPath that selects the ID attribute of any TaskInfo element in TaskXml.
        /// </summary>
        private const string TASK_ID_ATTRIBUTE = "//TaskInfo/@ID";

        private IAppShell _appShell;

        private string _taskID = "";
        private string _taskXml = "";
        private string _providerFile = "";
        private bool _bEnabled = true;
        private bool _bVisible = true;

		public LoadTask()
		{
			base.ActivationError +=new OnActivateErrorEventHandler(LoadTask_ActivationError);
		}

        public string TaskID
        {
            get { return _taskID; } 
            set { _taskID = value; }
        }

        public string TaskXml
        {
            get { return _taskXml; } 
            set { _taskXml = value; }
        }

        public string ProviderFile
        {
            get { return _providerFile; } 
            set { _providerFile = value; }
        }

        public bool Enabled
        {
            // Stays true until activation runs; only OnActivate changes it.
            get { return _bEnabled; }
        }

        public bool Visible
        {
            get { return _bVisible; }
        }

        public IAppShell AppShell
        {
            get { return _appShell; }
            set { _appShell = value; }
        }

        protected override void OnActivate()
        {
            TaskReferenceFactory oRefFactory = new TaskReferenceFactory();
            oRefFactory.Initialize(AppShell);
            
            ITask oTask;
            // A non-empty ProviderFile takes precedence, and TaskXml is used only when it is
            // empty.
            if (this.ProviderFile.Length > 0)
            {
                if (_ProviderFileExists())
                {
	                oTask = oRefFactory.CreateTaskFromProvider(PROVIDER_KEY, ProviderFile, TaskID);
                    _bEnabled = oTask.Enabled;
                    _bVisible = oTask.Visible;
                }
                else
                {
                    // A provider file that cannot be found leaves the task both disabled and
                    // hidden instead of failing activation.
                    _bEnabled = false;
                    _bVisible = false;
                }
            }
            else
            {
                oTask = oRefFactory.CreateTask(TaskXml);
                _bEnabled = oTask.Enabled;
                _bVisible = oTask.Visible;
                // TaskID is read from the XML here and overwrites any caller-set value when a
                // match is found.
                _ExtractTaskID();
            }
        }

        private bool _ProviderFileExists()
        {
            string sProviderAssemblyFolder = string.Empty;

            MessageResponseCollection oRespCollection = new MessageResponseCollection(
                    this.AppShell.LocalMessageBoard.SendMessage(new MessageTypeDescriptor("ResolveProviderKey").Xml, PROVIDER_KEY));
            // The folder comes from the first successful response; with no success or no
            // ProviderFolder parameter it stays empty.
            if( oRespCollection.SuccessCount > 0 && oRespCollection.Successes.Item(0).ReturnParams.Find("ProviderFolder") !=  null )
            {
                sProviderAssemblyFolder = oRespCollection.Successes.Item(0).ReturnParams.Find("ProviderFolder").Text;
            }

            // For example, folder "Tasks" and file "Jobs.xml" give "Tasks\Jobs.xml"; an empty
            // folder gives "\Jobs.xml", which File.Exists resolves from the current drive's root.
            string sFullPath = sProviderAssemblyFolder + "\\" + ProviderFile;
            return System.IO.File.Exists(sFullPath);
        }

        private void LoadTask_ActivationError(object sender, Sage.AOF.OnAgentErrorEventArgs e)
        {
	        System.Windows.Forms.MessageBox.Show("Error in LoadTask OnActivate.\n\n" + e.Error.Message);
            // Marked handled once the user has been shown the message.
            e.ErrorHandled = true;
        }

        private void _ExtractTaskID()
        {
            System.IO.StringReader oStringReader = new System.IO.StringReader(TaskXml);
            XmlReaderSettings oReaderSettings = new XmlReaderSettings();
            // DTDs are rejected and no external resources are resolved; a DTD or malformed XML
            // makes parsing throw.
            oReaderSettings.DtdProcessing = DtdProcessing.Prohibit;
            oReaderSettings.XmlResolver = null;
		    XPathDocument oXPathDoc = new XPathDocument(XmlReader.Create(oStringReader, oReaderSettings));

		    XPathNavigator oXPathNav = oXPathDoc.CreateNavigator();
		    if (oXPathNav != null)
		    {
			    XPathNodeIterator oXPathItterator = oXPathNav.Select(TASK_ID_ATTRIBUTE);
			    // Only the first match is used; with none, _taskID keeps its prior value.
			    if (oXPathItterator.MoveNext())
			    {
				    _taskID = oXPathItterator.Current.Value;
			    }
		    }
        }
	}
}
