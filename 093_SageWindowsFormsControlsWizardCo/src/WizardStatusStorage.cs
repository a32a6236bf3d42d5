namespace Sage.Windows.Forms.Controls.WizardComponent
{
	using System;
	using System.Windows.Forms;
	using System.Xml;
	using System.IO;

	/// <summary>
	/// Handles storage of status information for a particular wizard.
	/// </summary>
	internal class WizardStatusStorage
	{
		// Constants
		private const String DOCELEMENT				= "<SetupConfiguration></SetupConfiguration>";
		private const String LASTACTIVEELEM			= "LastActiveElementID";
		private const String ROOT_NODE				= "//SetupConfiguration//";	

		// Private Members
		private XmlDocument _xmlDoc;
		private String _setupAbbr;
		private String _userName;
		private string _sFileName;
		
		/// <summary>
		/// Initializes an instance of WizardStatusStorage
		/// Stores the status information for a particular wizard.
		/// Information stored can be retrieved by calling the corresponding Get methodes
		/// </summary>
		/// <param name="sAbbr">abbreviation for the wizard whose status this object holds</param>
		/// <param name="sConfigPath">path of the config file to hold/retrieve the status</param>
		public WizardStatusStorage(string sAbbr, string sConfigPath) 
		{
			_setupAbbr = sAbbr;
			_userName =  XmlConvert.EncodeLocalName(SystemInformation.UserName);
			_sFileName = sConfigPath;

			if(!File.Exists(_sFileName))
			{
				// A missing file starts as an empty root element; it is written to disk only once
				// the wizard's own element is added below.
				ConfigurationStorageDocument.LoadXml(DOCELEMENT);
			}
			else
			{
				ConfigurationStorageDocument.Load(_sFileName);
			}

			// The wizard abbreviation is used directly as an element name, so it must be a valid
			// XML name or CreateElement throws.
			XmlNode node = _xmlDoc.SelectSingleNode(ROOT_NODE + _setupAbbr);
			if(node == null)
			{
				XmlElement element = _xmlDoc.CreateElement(_setupAbbr);
				_xmlDoc.DocumentElement.AppendChild(element);
				// Saving here creates the file on first use, so later Set calls always find the
				// wizard's node.
				_xmlDoc.Save(_sFileName);
			}
		}

		// Private Properties

		/// <summary>
		/// get the internal XmlDocument document member for the class and loads and XML file from a specified filepath
		/// </summary>
		private XmlDocument ConfigurationStorageDocument
		{
			get
			{
				if(_xmlDoc == null)
				{
					_xmlDoc = new XmlDocument();
					// With no resolver, a loaded file cannot pull in external entities or DTDs.
					_xmlDoc.XmlResolver = null;
				}
				return _xmlDoc;
			}
		}

		// Public Methods

		/// <summary>
		/// Gets the id of the last active element
		/// </summary>
		/// <returns>Id of the last active element</returns>
		public String GetLastActiveElementID()
		{
			// The constructor guarantees this node exists; it is re-queried on each call instead
			// of cached.
			XmlNode node = _xmlDoc.SelectSingleNode(ROOT_NODE + _setupAbbr);

			foreach(XmlNode childNode in node.ChildNodes)
			{	
				// Each user gets one child element named after the login name, holding that user's
				// last page as an attribute.
				if(childNode.Name == _userName)
				{
					foreach(XmlAttribute nodeAttr in childNode.Attributes)
					{
						if(nodeAttr.Name == LASTACTIVEELEM)
						{
							return nodeAttr.Value;
						}
					}
				}
			}

			// Returns null when this user has no entry yet or the entry lacks the attribute.
			return null;
		}

		/// <summary>
		/// sets id of the lat active element
		/// </summary>
		/// <param name="sLastActiveElementID"> id for the last active element</param>
		public void SetLastActiveElementID(String sLastActiveElementID)
		{
			// only store when valid values is passed id
            if (sLastActiveElementID == null || sLastActiveElementID == string.Empty)
			{
				return;
			}

			XmlNode node = _xmlDoc.SelectSingleNode(ROOT_NODE + _setupAbbr);
			bool  bModified = false;
			foreach(XmlNode childNode in node.ChildNodes)
			{	
				if(childNode.Name == _userName)
				{
					foreach(XmlAttribute nodeAttr in childNode.Attributes)
					{
						// if previous entry is present modify it
						if(nodeAttr.Name == LASTACTIVEELEM)
						{
							nodeAttr.Value = sLastActiveElementID;
							bModified = true;
							break;
						}
					}
					// Only the first element matching the user is considered, even if a duplicate
					// exists.
					break;
				}
			}

			// else create new one
			if(!bModified)
			{
				XmlElement element = _xmlDoc.CreateElement(_userName);
				element.SetAttribute(LASTACTIVEELEM, sLastActiveElementID);		
				node.AppendChild(element);
			}

			// Every successful set rewrites the whole file immediately.
			_xmlDoc.Save(_sFileName);
		}
	}
}
