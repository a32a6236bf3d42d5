using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Xml.XPath;

namespace Sage.DataMgmtCommon.Connection
{
	/// <summary>
	/// This class allows for modifying a database connection file.
	/// </summary>
    internal sealed class ConnectionXmlDoc
	{
		/// <summary>
		/// Member variables
		/// </summary>
		private XmlDocument m_connectionXmlDoc = new XmlDocument();

		//attribute name
		private const string m_nameAttrName = "Name";
		//root-level node name
		private const string m_rootNodeName = "SqlConnections";

		//name of the xml nodes
		private const string m_sqlConnectionNodeName = "Connection";
		private const string m_serverNodeName = "Server";
		private const string m_databaseNodeName = "Database";
		private const string m_machineNameNodeName = "MachineName";
		private const string m_portNodeName = "Port";
		private const string m_loginNodeName = "Login";
		private const string m_passwordNodeName = "Password";


		/// <summary>
		/// Constructor
		/// </summary>
		public ConnectionXmlDoc()
		{
			// Ensures a SqlConnections root exists on the new empty document, so Add and the
			// queries always have a container.
			Clear();
		}

		/// <summary>
		/// Clear the document but leave the root node
		/// </summary>
		public void Clear()
		{
			//get the root node
			XmlNode rootNode = getRootNode();
			// RemoveAll drops the root's children and attributes; the root element itself stays.
			if (rootNode != null)
			{
				//remove all child nodes
				rootNode.RemoveAll();
			}
		}

		/// <summary>
		/// Get the top level node and insert it if it does not exist
		/// </summary>
		/// <returns></returns>
		private XmlNode getRootNode()
		{
			// Finds the root only as the top-level element of the document.
			XmlNode node = m_connectionXmlDoc.SelectSingleNode(m_rootNodeName);
			if (node == null)
			{
				node = m_connectionXmlDoc.CreateElement(m_rootNodeName);
				// XmlDocument allows a single document element, so appending fails if a loaded
				// file has a different root element.
				m_connectionXmlDoc.AppendChild(node);
			}
			return node;
		}

		/// <summary>
		/// Get the associate node name for an connection attribute
		/// </summary>
		/// <param name="attribute">the SQL connection atribute</param>
		/// <returns>the node name, blank if the attribute is not supported</returns>
		private string getNodeName(ConnectionAttribute attribute)
		{
			// Name maps to an attribute, the other values to child elements. Values not listed
			// here map to "".
			string nodeName = "";
			switch (attribute)
			{
				case ConnectionAttribute.Name:
					nodeName = m_nameAttrName;
					break;
				case ConnectionAttribute.Database:
					nodeName = m_databaseNodeName;
					break;
				case ConnectionAttribute.Server:
					nodeName = m_serverNodeName;
					break;
				case ConnectionAttribute.MachineName:
					nodeName = m_machineNameNodeName;
					break;
				case ConnectionAttribute.Port:
					nodeName = m_portNodeName;
					break;
				case ConnectionAttribute.Login:
					nodeName = m_loginNodeName;
					break;
				case ConnectionAttribute.Password:
					nodeName = m_passwordNodeName;
					break;
			}
			return nodeName;
		}

		/// <summary>
		/// Open a database connection file
		/// </summary>
		/// <param name="fullPath">complete path to the xml database file</param>
		/// <returns>true if document was opend successfully; false otherwise</returns>
		public bool Open(string fullPath)
		{
            FileStream fs = null;
            
            try
            {
                //read from file	
                m_connectionXmlDoc.RemoveAll();
                // The whole document object is replaced. If decryption fails, the old contents
                // were already removed above, and later calls rebuild an empty root through
                // getRootNode.
                m_connectionXmlDoc = ConnectionXmlSerializer.DecryptBinaryFileToXmlDocument(fullPath);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
		}

		/// <summary>
		/// Save a database connection file
		/// </summary>
		/// <param name="fullPath">complete path to the xml database file</param>
		/// <returns>true if document was saved; false otherwise</returns>
        public bool Save(string fullPath)
        {
            FileStream fs = null;
            // Any exception from encryption or writing is reported as false. ConnectionMgr.Save
            // turns that into a ConnectionMgrException.
            try
            {
                //save to file
                ConnectionXmlSerializer.EncryptXmlDocumentToBinaryFile(m_connectionXmlDoc, fullPath);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }
		
		/// <summary>
		/// Add a new connection to the root node container
		/// </summary>
		/// <param name="connectionPk">the label for the connection group</param>
		/// <param name="conn">connection params to add</param>
        /// <exception cref="Exception" />
		public void Add(string connectionPk, ConnectionParams conn)
		{
			//get the root container
			XmlNode rootNode = getRootNode();
            
			//add the connection tag
			XmlElement connectionEl = m_connectionXmlDoc.CreateElement(m_sqlConnectionNodeName);
			// Find by ConnectionAttribute.Name matches this attribute. Add does not check for an
			// existing entry with the same name, so duplicates arise unless the caller clears
			// first, as ConnectionMgr does.
			connectionEl.SetAttribute(m_nameAttrName, connectionPk);
			rootNode.AppendChild(connectionEl);

			addElement(connectionEl, m_serverNodeName, conn.Server);
			addElement(connectionEl, m_machineNameNodeName, conn.MachineName);
			addElement(connectionEl, m_databaseNodeName, conn.Database);
			// The port is stored as decimal text, for example 1433 becomes "1433", and
			// createConnection parses it back with Convert.ToInt32.
			addElement(connectionEl, m_portNodeName, conn.Port.ToString());
			// Login and password go into the document as plain text. The file is encrypted only as
			// a whole, at Save.
			addElement(connectionEl, m_loginNodeName, conn.Login);
			addElement(connectionEl, m_passwordNodeName, conn.Password);
		}

		/// <summary>
		/// Only empties the in-memory document; the file on disk is untouched.
		/// </summary>
		public void Close()
		{
			Clear();
		}

		/// <summary>
		/// Helper method to add an element
		/// </summary>
		/// <param name="parentNode">the xml document</param>
		/// <param name="name">the name of the element</param>
		/// <param name="value">the value of the element</param>
		private void addElement(XmlElement parentNode, string name, string value)
		{
			XmlElement elementNode = m_connectionXmlDoc.CreateElement(name);
			XmlText connectionStringText = m_connectionXmlDoc.CreateTextNode(value);
			elementNode.AppendChild(connectionStringText);
			parentNode.AppendChild(elementNode);
		}

		/// <summary>
		/// Get a connection attribute from a node
		/// </summary>
		/// <param name="foundConnNode">the connection node in the xml document</param>
		/// <param name="name">the name of the attribute</param>
		/// <returns>the value of the attribute, blank if the attribute or node name is not found</returns>
		private string getConnectionNodeValue(XmlElement foundConnNode, string name)
		{
			XmlNode node = foundConnNode.SelectSingleNode(name);
			if (node != null)
			{
				return node.InnerText;
			}
			// A missing element reads as "", the same as an empty one.
			return "";
		}

        /// <summary>
        /// Edit the xml value of a connection node
        /// </summary>
        /// <param name="foundConnNode">the connection node</param>
        /// <param name="name">the name of the attribute value to edit</param>
        /// <param name="value">the new value</param>
		private void editConnectionNodeValue(XmlElement foundConnNode, string name, string value)
		{
			XmlNode node = foundConnNode.SelectSingleNode(name);
			if (node != null)
			{
				// Does nothing when the element is missing; it never creates one.
				node.InnerText = value;
			}
		}

		/// <summary>
		/// Get an XML xpath for a query of a database
		/// </summary>
		/// <param name="attribute">the attribute to query</param>
		/// <param name="value">the value of the attribute to query</param>
		/// <returns>the xpath to the node, blank if it can't be resolved</returns>
		private string getXPath(ConnectionAttribute attribute, string value)
		{
			//query for a specific attribute of database connection
			string xPath = "";
			string nodeName = getNodeName(attribute);
			if (attribute == ConnectionAttribute.Name)
			{
				// Example: Name with "ConnectionKey" gives
				// /SqlConnections/Connection[@Name='ConnectionKey']. The value goes between single
				// quotes unescaped, so it must not contain an apostrophe.
				xPath = string.Format("/{0}/{1}[@{2}='{3}']",
					m_rootNodeName,
					m_sqlConnectionNodeName,
					nodeName,
					value);
			}
			else
			{
				// Example: Server with "SRV1" gives /SqlConnections/Connection[Server='SRV1'],
				// matching on the child element's text.
				xPath = string.Format("/{0}/{1}[{2}='{3}']",
					m_rootNodeName,
					m_sqlConnectionNodeName,
					nodeName,
					value);
			}

			return xPath;
		}


        /// <summary>
        /// Get a list of all the connections in the document
        /// </summary>
        /// <returns>a collection of ConnectionParams</returns>
		public List<ConnectionParams> GetConnections()
		{
            // Returns an empty list, never null, when there are no connections. Entries come back
            // in document order.
            List<ConnectionParams> connections = new List<ConnectionParams>();

			//create the xpath to the connection node
			string xPath = string.Format("/{0}/{1}",
				m_rootNodeName,
				m_sqlConnectionNodeName);

			//create navigator to help locate nodes
			XPathNodeIterator navigator = m_connectionXmlDoc.CreateNavigator().Select(xPath);

			if (navigator != null)
			{
				//for each connection
				foreach (XPathNavigator node in navigator)
				{
					ConnectionParams newConnection = createConnection(node);
					if (newConnection != null)
					{
						connections.Add(newConnection);
					}
				}
			}

			return connections;
		}

		/// <summary>
		/// Check if an attribute exists in the document
		/// </summary>
		/// <param name="attribute">the attribute to look for</param>
		/// <param name="value">the value of the attribute</param>
		/// <returns>true if the attribute is found, false otherwise</returns>
		public bool Contains(ConnectionAttribute attribute, string value)
		{
			//create xpath to the attribute
			string xPath = getXPath(attribute, value);

			//create navigator to help locate nodes
			XPathNavigator navigator = m_connectionXmlDoc.CreateNavigator().SelectSingleNode(xPath);

			// True when at least one connection matches.
			return navigator != null;
		}

		/// <summary>
		/// Find a connection in the xml document
		/// </summary>
		/// <param name="attribute">the attribute to look for</param>
		/// <param name="value">the value of the attribute</param>
		/// <returns>a database class if the connection was found; null otherwise</returns>
		public ConnectionParams Find(ConnectionAttribute attribute, string value)
		{
			//create xpath to the attribute
			string xPath = getXPath(attribute, value);

			//create navigator to help locate nodes
			XPathNavigator navigator = m_connectionXmlDoc.CreateNavigator().SelectSingleNode(xPath);

			if (navigator == null)
			{
				return null;
			}

			// Only the first match in document order is returned.
			return createConnection(navigator);
		}

		/// <summary>
		/// Create a new connection object based on values in the document
		/// </summary>
		/// <param name="foundConnNavigator">a node in the xml document tree</param>
		/// <returns>a populated database class if the connection node was valid; null otherwise</returns>
		private ConnectionParams createConnection(XPathNavigator foundConnNavigator)
		{
			// Nodes that are not XmlElement give null, which GetConnections skips.
			if (!(foundConnNavigator.UnderlyingObject is XmlElement))
			{
				return null;
			}

			XmlElement connection = (XmlElement)foundConnNavigator.UnderlyingObject;

			ConnectionParams newConnection = new ConnectionParams();
			newConnection.Server = getConnectionNodeValue(connection, m_serverNodeName);
			newConnection.MachineName = getConnectionNodeValue(connection, m_machineNameNodeName);
			newConnection.Database = getConnectionNodeValue(connection, m_databaseNodeName);
			// A missing or empty Port element gives Convert.ToInt32(""), which throws
			// FormatException out of Find and GetConnections.
			newConnection.Port = Convert.ToInt32(getConnectionNodeValue(connection, m_portNodeName));
			newConnection.Login = getConnectionNodeValue(connection, m_loginNodeName);
			newConnection.Password = getConnectionNodeValue(connection, m_passwordNodeName);

			return newConnection;
		}
	}
}
