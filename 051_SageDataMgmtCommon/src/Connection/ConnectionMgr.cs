using System;
using Sage.Diagnostics;
using System.IO;
using System.Xml.XPath;
using System.Windows.Forms;
using Sage.Security.Cryptography;
using Sage.LinkedSourceCodeFiles;
using Sage.DataMgmtCommon.Exceptions;

namespace Sage.DataMgmtCommon.Connection
{
	/// <summary>
	/// This class provides methods for managing a collection of database log-in connections.  
	/// The collection is maintained in a xml simple list.
	/// </summary>
	public class ConnectionMgr
	{
		//PK for the active connection
		private const string m_connectionPk = "ConnectionKey";

		//filename of the connection file
		private const string m_connectionFileName = "Connection.xml";

		//file path to the data store containing the SQL connection file
		private string m_fullPathToConnectionFolder;

		//xqlDoc wrapper class used for modifying the connection file.
		private ConnectionXmlDoc m_connectionXmlDoc = new ConnectionXmlDoc();
	

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="fullPathToConnectionFolder">Fully qualified path to the folder containing the database connection file</param>
		/// <exception cref="ConnectionMgrException" />
		public ConnectionMgr( string fullPathToConnectionFolder )
		{
            // Called before the argument check and before any file access.
            AssemblySecurityUtility.ValidateCallingAssembly();

			//is there a path to the the folder where the connection file will be stored?
			if (String.IsNullOrEmpty(fullPathToConnectionFolder))
			{
				// A null or empty path is the only failure this constructor reports; initMgr
				// swallows every later error.
				throw new ConnectionMgrException(ConnectionMgrStatus.InvalidConnectionStringPath);
			}

			//set the data store path
			m_fullPathToConnectionFolder = fullPathToConnectionFolder;

			//init the data manager
			initMgr();
		}

		/// <summary>
		/// Init the database file
		/// </summary>
		private void initMgr()
		{
			// Any failure while creating or opening the file is swallowed, so a constructed
			// manager can hold an empty document. Problems then surface only through a later Save
			// or through GetConnection returning null.
			try
			{
				//create the database file if it does not already exist
				if (!HasConnectionFile())
				{
					//create a new db
					CreateConnectionFile();
				}

				//open the db
				Open();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Get the fully qualified path the folder containing the database connection file
		/// </summary>
		public string FullPathToConnectionFolder
		{
			get
			{
				return m_fullPathToConnectionFolder;
			}
		}

		/// <summary>
		/// Get the fully qualified path to the the database file
		/// </summary>
		private string FullPathConnectionFile
		{
			get
			{
				// Example: folder "C:\Data" gives "C:\Data\Connection.xml". A folder that already
				// ends in a separator yields a doubled separator.
				return string.Format("{0}{1}{2}", m_fullPathToConnectionFolder, Path.DirectorySeparatorChar, m_connectionFileName);
			}
		}


		/// <summary>
		/// Check if the database file exists
		/// </summary>
		/// <returns>true if the database file exists;false otherwise</returns>
		public bool HasConnectionFile()
		{
			try
			{
				// Any error while checking is treated as "no file".
				return File.Exists(FullPathConnectionFile);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Create the database connection file
		/// </summary>
		/// <returns>true if the file was created; false otherwise</returns>
		/// <exception cref="ConnectionMgrException" />
		/// <remarks>
		/// NOTE: if the database file exists, the file will be deleted and re-created.
		/// </remarks>
		public bool CreateConnectionFile()
		{
			//delete the db file if it exists
			try
			{
				// Deleting first means an existing file is replaced by one holding an empty
				// document, so any stored connection is lost.
				if (HasConnectionFile())
				{
					File.Delete(FullPathConnectionFile);
				}
			}
			catch (Exception exc)
			{
				ErrorTrace.WriteLine(this, exc.Message);
				throw new ConnectionMgrException(ConnectionMgrStatus.DeleteExistingConnectionFile, FullPathConnectionFile);
			}

			//remove all elements since this connection file is new
			m_connectionXmlDoc.Clear();

			//try to create the connection file
			try
			{
				//check to see if the directory for the q connection file exists
				string pathToConnectionFileDir = Path.GetDirectoryName(FullPathConnectionFile);
				// Creating the folder when it is missing lets Save write the first file into a new
				// folder.
				if (!Directory.Exists(pathToConnectionFileDir))
				{
					//create the folder for the data store
					Directory.CreateDirectory(pathToConnectionFileDir);
				}
				//save the connection file
				Save();
			}
			catch (Exception exc)
			{
				ErrorTrace.WriteLine(this, exc.Message);
				throw new ConnectionMgrException(ConnectionMgrStatus.CreateConnectionStringFile, FullPathConnectionFile);
			}

			return true;
		}

		/// <summary>
		/// Open the connection file for editing
		/// </summary>
		/// <exception cref="ConnectionMgrException" />
		private void Open()
		{
			//check if the connection file exists
			if (!File.Exists(FullPathConnectionFile))
			{
				// This is checked separately so that a missing file is reported as not found
				// rather than as an invalid file.
				throw new ConnectionMgrException(ConnectionMgrStatus.ConnectionStringFileNotFound, FullPathConnectionFile);
			}

			//open and deserialize the connection file
			if (!m_connectionXmlDoc.Open(FullPathConnectionFile))
			{
				throw new ConnectionMgrException(ConnectionMgrStatus.InvalidConnectionStringFile, FullPathConnectionFile);
			}
		}

		/// <summary>  
		/// Clear all connections from the connection document
		/// </summary>
		public void Clear()
		{
			// Affects only the in-memory document; the file changes only on Save.
			m_connectionXmlDoc.Clear();
		}

		/// <summary>  
		/// Save the connection file
		/// </summary>
		/// <exception cref="ConnectionMgrException" />
		public void Save()
		{
			//save the document
			if (!m_connectionXmlDoc.Save(FullPathConnectionFile))
			{
				throw new ConnectionMgrException(ConnectionMgrStatus.SaveConnectionFile, FullPathConnectionFile);
			}
		}

		/// <summary>
		/// Set the connection in the connection file
		/// </summary>
		/// <param name="connection">connection info</param>
		/// <returns>true is the connection was saved; false otherwise</returns>
		public bool SetConnection(ConnectionParams connection)
		{
			// Only one connection is ever kept: clearing first stops Add from creating a second
			// "ConnectionKey" entry. The change stays in memory until Save.
			try
			{
				//remove all previous connections
				m_connectionXmlDoc.Clear();

				//add the new connection...use unique pk
				m_connectionXmlDoc.Add(m_connectionPk, connection);
				return true;
			}
			catch (ConnectionMgrException exc)
			{
				throw exc;
			}
			catch (Exception exc)
			{
				ErrorTrace.WriteLine(this, exc.Message);
				// By this point the document has already been cleared, so a failed add leaves no
				// connection at all.
				throw new ConnectionMgrException(ConnectionMgrStatus.AddConnectionEntry);
			}
		}

		/// <summary>
		/// Get the number of SQL connections that currently exist
		/// </summary>
		/// <returns>The number of connections</returns>
		public int GetNumConnections()
		{
			//get the number of connections
			return m_connectionXmlDoc.GetConnections().Count;
		}


		
		/// <summary>
		/// Get the active connection
		/// </summary>
		/// <returns>The active connection</returns>
		public ConnectionParams GetConnection()
		{
			//try to find and return an existing connection
			return m_connectionXmlDoc.Find(ConnectionAttribute.Name, m_connectionPk);
		}
	}
}
