/*
 * Reads the File attribute of the first TaskInfo element after loading the folder definition, and
 * subscribes to a broadcast message named after it. When that message arrives, the folder's
 * contents are refreshed. The message name is the format string filled with the upper-cased file
 * value; for example, File="abc" gives FileIO.WriteHeader.ABC.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using Sage.Messaging;
using Sage.UI.AppShell;

namespace Sage.ApplicationServices.UI.Desktop
{
	public class HeaderSettingTaskFolder: TaskFolder
	{
		private static readonly string FILE_IO_WRITE_HEADER = "FileIO.WriteHeader.{0}";
		private string _file;

		public HeaderSettingTaskFolder()
		{
		}

		#region BaseTask Overrides

		protected override void LoadFromXml()
		{
			base.LoadFromXml ();
			
			// Parse information from the task element in the Xml document
			StringReader stringReader= new StringReader(_xmlTaskDefinition);			
			// //TaskInfo matches at any depth; only the first match is used, and finding none
			// throws.
			XPathNodeIterator navigator = new XPathDocument(stringReader).CreateNavigator().Select("//TaskInfo");
			if (navigator.MoveNext())
			{
				// GetAttribute returns an empty string when File is missing, so the message name
				// then ends with the dot.
				_file= navigator.Current.GetAttribute("File", string.Empty );		
			}
			else
			{
				throw new System.InvalidOperationException("Invalid Xml Task Definition");
			}

			// now register with the global message dispatcher
			RegisterMessageHandlers();
		}

		#endregion

		#region private methods

		private void RegisterMessageHandlers() 
		{
			string msg = String.Format (FILE_IO_WRITE_HEADER, _file.ToUpper());
			// The handler is named as a string, so renaming OnHeaderChanged breaks this
			// subscription.
			GlobalMessageDispatcher.RegisterMessageTargetDelegate(msg, this, "OnHeaderChanged");
		}

		protected Sage.Messaging.IMessageTargetDispatcher GlobalMessageDispatcher 
		{
			get 
			{
				// The cast throws if _appshell does not implement IMessageTargetDispatchers.
				IMessageTargetDispatchers mtds = (IMessageTargetDispatchers)_appshell;
				return mtds["BROADCAST"];
			}
		}

		private void OnHeaderChanged ( string xmlTypeDescriptor , object argument )
		{
			OnFolderContentsChanged();
		}

		#endregion

	}

}
