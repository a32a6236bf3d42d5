/*
 * Runs a modeless window task that registers itself once per process in the shared active-task
 * registry and listens for open and close messages named after its ID. On load, two handlers are
 * subscribed with the message dispatcher. The open handler reads the document ID, parent task ID
 * and window position from an XML argument, creates the configured form, initializes it and shows
 * it at that position. The close handler unregisters the task instance named after the colon in
 * the message ID. Registry updates are made under a lock on the registry object.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using Sage.Activation;
using Sage.Configuration;
using Sage.UI.AppShell;
using Sage.Messaging;

namespace Sage.ApplicationServices.UI.Desktop
{
	public class tsModelessWindowTask : ModelessWindowTask
	{
		/// <summary>
		/// These format strings get the task ID as {0} in RegisterForMessages, e.g.
		/// "ModelessWindow.OpenDocument:42". The handlers match only the prefixes below.
		/// </summary>
		public static readonly string MODELESSWINDOW_CLOSE_DOCUMENT_MSG = "ModelessWindow.CloseDocument:{0}";
		public static readonly string MODELESSWINDOW_OPEN_DOCUMENT_MSG = "ModelessWindow.OpenDocument:{0}";
        public static readonly string XML_ELEMENT_DOCUMENT = "DocumentWindow";
        public static readonly string XML_ATTRIBUTE_DOCUMENTID = "DocumentID";
        public static readonly string XML_ATTRIBUTE_TASKID = "TaskID";
        public static readonly string XML_ATTRIBUTE_WINDOWPOSITION = "WindowPosition";


        private static readonly string MODELESSWINDOW_CLOSE_DOCUMENT_PREFIX = "ModelessWindow.CloseDocument";
		private static readonly string MODELESSWINDOW_OPEN_DOCUMENT_PREFIX = "ModelessWindow.OpenDocument";
		private string _appAbbreviation;

		public tsModelessWindowTask()
		{
			// no-arg constructor reflection instantiation contract
		}

        protected override bool CanTaskExecute()
        {
            return base.CanTaskExecute();
        }

		protected override void ExecuteTask(ITaskReference outerTask)
		{
			if (CanTaskExecute())
			{
				// The lock makes the check and the registration one step against the close
				// handler, so repeated executions register the task only while no instance of this
				// ID is running.
				lock (ActiveTaskRegistry)
				{
					ITaskInstance[] runningTasks = ActiveTaskRegistry.RunningTaskInstances(this.ID);
					if (runningTasks == null || runningTasks.Length == 0)
					{
						ActiveTaskRegistry.Register(this, Process.GetCurrentProcess().Id);
					}
					
					base.ExecuteTask(outerTask);
				}
			}
		}

		protected override void LoadFromXml(XmlNode taskNode)
		{
			base.LoadFromXml(taskNode);
			RegisterForMessages();
		}

		private string ModelessWindowOpenMessageHandler(string xmlTypeDescriptor, object argument)
		{	
			IMessageTypeDescriptorReader argTypeReader = new MessageTypeDescriptorReader(xmlTypeDescriptor);
			if (argTypeReader.MessageId.StartsWith(MODELESSWINDOW_OPEN_DOCUMENT_PREFIX))
			{
				ITaskInstance parentTaskInstance = null;
				string documentID = null, parentTaskID = null;
				Point windowPosition = new Point();

                // The argument must be an XML string. The first DocumentWindow element anywhere in
                // it gives optional DocumentID, TaskID and WindowPosition attributes. Absent ones
                // leave the IDs null and the position at (0, 0).
                XmlDocument xmlArgs = new XmlDocument();
                xmlArgs.LoadXml((string)argument);
                
                XmlElement xmlDocument = (XmlElement) xmlArgs.SelectSingleNode("//" + XML_ELEMENT_DOCUMENT);
                if (xmlDocument != null)
                {
                    XmlNode attrib = xmlDocument.Attributes.GetNamedItem(XML_ATTRIBUTE_DOCUMENTID);
                    if (attrib != null)
                    {
                        documentID = attrib.Value;
                    }

                    attrib = xmlDocument.Attributes.GetNamedItem(XML_ATTRIBUTE_TASKID);
                    if (attrib != null)
                    {
                        parentTaskID = attrib.Value;
                    }

                    attrib = xmlDocument.Attributes.GetNamedItem(XML_ATTRIBUTE_WINDOWPOSITION);
                    if (attrib != null)
                    {
                        System.Drawing.PointConverter converter = new System.Drawing.PointConverter();
                        // PointConverter parses text such as "100, 200" into X=100, Y=200, using
                        // the current culture's list separator.
                        windowPosition = (Point) converter.ConvertFromString(attrib.Value);
                    }
                }

				if (parentTaskID != null)
				{
					// The parent is searched only among instances of the current process. If none
					// is found, the form's IModelessWindowTaskInitialization is not called.
					parentTaskInstance = ActiveTaskRegistry.Find(parentTaskID, Process.GetCurrentProcess().Id);
				}

				Form windowForm = (Form) TypeFactory.CreateDotNetComponent(_formAssembly, _formType, _assemblyCodeBase);
                if (parentTaskInstance != null && windowForm is IModelessWindowTaskInitialization)
				{
					((IModelessWindowTaskInitialization) windowForm).Initialize(_appshell, new TaskReference(parentTaskInstance.Task));
				}

				if (windowForm is IRequireInitializeDocumentNumber)
				{
					((IRequireInitializeDocumentNumber) windowForm).CurrentDocument = documentID;
				}

                // The location is applied after Show; with no WindowPosition attribute the form
                // goes to (0, 0).
                windowForm.Show();
                windowForm.SetDesktopLocation(windowPosition.X, windowPosition.Y);
			}
	
			return new SuccessResponse().Xml;
		}

		private string ModelessWindowCloseMessageHandler(string xmlTypeDescriptor, object argument)
		{
			IMessageTypeDescriptorReader argTypeReader = new MessageTypeDescriptorReader(xmlTypeDescriptor);
			if (argTypeReader.MessageId.StartsWith(MODELESSWINDOW_CLOSE_DOCUMENT_PREFIX))
			{
                // The instance ID is the text after the first colon, e.g.
                // "ModelessWindow.CloseDocument:42" gives "42". With no colon, IndexOf returns -1
                // and the whole message ID is used. Substring does not return null, so the check
                // below always passes.
                string taskInstId = argTypeReader.MessageId.Substring(argTypeReader.MessageId.IndexOf(":") + 1);
                ITaskInstance baseTaskInst = null;
                
				if (taskInstId != null)
				{
					baseTaskInst = ActiveTaskRegistry.Find(taskInstId, Process.GetCurrentProcess().Id);

					if (baseTaskInst != null)
					{
						Trace.WriteLine(">>> Before Lock in Close Handler");
						lock (ActiveTaskRegistry)
						{
							ActiveTaskRegistry.Unregister(baseTaskInst.Task, Process.GetCurrentProcess().Id);
						}
						Trace.WriteLine(">>> After Lock in Close Handler");
					}
				}
			}

			return new SuccessResponse().Xml;;
		}

		private void RegisterForMessages()
		{
			MessageTargetDispatcher.RegisterMessageTargetWithReturnDelegate(String.Format(MODELESSWINDOW_CLOSE_DOCUMENT_MSG, ID), this, "ModelessWindowCloseMessageHandler");
			MessageTargetDispatcher.RegisterMessageTargetWithReturnDelegate(String.Format(MODELESSWINDOW_OPEN_DOCUMENT_MSG, ID), this, "ModelessWindowOpenMessageHandler");

		}

		public string AppAbbreviation
		{
			get { return _appAbbreviation; }
			set { _appAbbreviation = value; }
		}

		/// <summary>
		/// Hides the base IsModal only when accessed through this type: it reads false and ignores
		/// writes.
		/// </summary>
		public new bool IsModal
		{
			get {return false;}
			set {}
		}
	}
}
