/*
 * Records and replays interface activation settings in an XML file named
 * InterfaceSettingsStore.xml in the configured data folder. The constructor loads that file, or
 * creates and saves an empty InterfaceSettings root when it is missing.
 * SaveOriginalInterfaceSettings files each source/destination pair under an element named after
 * the task and writes the file on every call. RestoreOriginalInterfaceSettings later walks every
 * stored pair and activates each interface again with the recorded values.
 */
using System.IO;
using System.Xml;
using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.SetupCentral;
using Sage.Data.AOF;
using Sage.Data.ELNETIA;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard
{
	public class InterfaceSettingsCache
	{
		private XmlDocument _xmlDoc;
		private string _sFileName;

		private IConnectionInfo _accountingConnection;

		private const string INTERFACESETTINGSFILE = "InterfaceSettingsStore.xml";
		/// <summary>
		/// Root-only document written when the store file does not exist yet.
		/// </summary>
		private const string DOCUMENT_ELEMENT = "<InterfaceSettings></InterfaceSettings>";
		/// <summary>
		/// XPath prefix; appending a task ID searches every descendant of the root for an element
		/// with that name.
		/// </summary>
		private const string ROOT_ELEMENT = "//InterfaceSettings//";

		private const string ACTIVEINTERFACE = "ActiveInterface";
		private const string CREATEENTRIES = "CreateEntries";
		private const string POSTINGSETTING = "PostingSetting";
		private const string SOURCEAPP = "Source";
		private const string DESTAPP = "Dest";

		public InterfaceSettingsCache(IConnectionInfo accountingConnection)
		{
			_accountingConnection = accountingConnection;

			ConfigurationService configService = new ConfigurationService();
			_sFileName = Path.Combine(configService.DataFolderSettings.DataFolderConfigFolder, INTERFACESETTINGSFILE);
			_xmlDoc = new XmlDocument();
			if (File.Exists(_sFileName))
			{
				_xmlDoc.Load(_sFileName);
			}
			else
			{
				_xmlDoc.LoadXml(DOCUMENT_ELEMENT);
				_xmlDoc.Save(_sFileName);
			}
		}

		public void SaveOriginalInterfaceSettings(string sTaskID, string sSourceApp, string sDestApp, string sCreateEntries, string sPost)
		{
			// The task ID becomes an element name, so CreateElement throws if it is not a valid
			// XML name.
			XmlNode task = _xmlDoc.SelectSingleNode(ROOT_ELEMENT + sTaskID);
			if (task == null)
			{
				task = _xmlDoc.CreateElement(sTaskID);
				_xmlDoc.DocumentElement.AppendChild(task);
			}

			// A pair that is already stored is left untouched, so the first values saved for a
			// pair survive later calls.
			XmlElement newNode = (XmlElement)ExistingKey(task, sSourceApp, sDestApp);
			if (newNode == null)
			{
				newNode = _xmlDoc.CreateElement(ACTIVEINTERFACE);

				newNode.SetAttribute(SOURCEAPP, sSourceApp);
				newNode.SetAttribute(DESTAPP, sDestApp);

				newNode.SetAttribute(CREATEENTRIES, sCreateEntries);
				newNode.SetAttribute(POSTINGSETTING, sPost);

				task.AppendChild(newNode);
			}

			_xmlDoc.Save(_sFileName);
		}

		/// <summary>
		/// The connection must really be an AccountingConnectionInfo, or the cast below throws
		/// InvalidCastException.
		/// </summary>
		public void RestoreOriginalInterfaceSettings()
		{
			AppInterfaceServices service = new AppInterfaceServices((AccountingConnectionInfo)_accountingConnection);
			XmlNode root = _xmlDoc.DocumentElement;

			foreach (XmlNode task in root.ChildNodes)
			{
				foreach (XmlNode defn in task)
				{
					// Only the exact string "false" disables entry creation and only "Manual"
					// selects manual posting; any other stored value maps to true and
					// Automatically.
					service.ActivateInterface(defn.Attributes[SOURCEAPP].Value,
																	  defn.Attributes[DESTAPP].Value,
																	  (defn.Attributes[CREATEENTRIES].Value == "false" ? false : true),
																	  (defn.Attributes[POSTINGSETTING].Value == "Manual" ? PostingSettingEnum.Manually : PostingSettingEnum.Automatically),
																	  false);
				}
			}
		}

		/// <summary>
		/// Linear, case-sensitive match on both attributes; returns the first match or null.
		/// </summary>
		private XmlNode ExistingKey(XmlNode root, string sSourceApp, string sDestApp)
		{
			foreach (XmlNode node in root.ChildNodes)
			{
				if (node.Attributes[SOURCEAPP].Value == sSourceApp &&
					node.Attributes[DESTAPP].Value == sDestApp)
				{
					return node;
				}
			}

			return null;
		}
	}
}
