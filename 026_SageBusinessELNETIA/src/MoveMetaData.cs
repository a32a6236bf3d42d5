/*
 * Wraps the move description supplied by an IMoveData, validating its XML against an embedded
 * schema on construction and throwing when any validation problem is reported. Connection, table
 * and command details pass straight through from the IMoveData. Per-table metadata and the two
 * cleanup agents are built from the XML on first request and kept. Agents are created by loading
 * the assembly named by a node's Codebase and Assembly attributes and instantiating the class
 * named by its Type attribute.
 */
namespace Sage.Business.ELNETIA
{
	using System;
	using System.Data;
	using System.Xml;
	using Sage.AOF;
	using System.IO;
	using System.Xml.Schema;
	using System.Reflection;
	using System.Collections;
	using Sage.Data.AOF;
	using Sage.Configuration;

	internal class MoveMetaData
	{
		// Fields
		private IMoveData _moveData;
		private XmlDocument _moveDoc;

		/// <summary>
		/// Cache of TableMetaData keyed by table ID, filled by GetTable only for IDs that have a
		/// Table node.
		/// </summary>
		private Hashtable _tableData = new Hashtable();

		private IAgent _cleanupAgent;

		private IAgent _finalCleanupAgent;

		// Methods
		public MoveMetaData(IMoveData moveData)
		{
			_moveData = moveData;
			_moveDoc = moveData.DatabaseInformation;

			bool valid = ValidateNode(_moveDoc);
			if (!valid)
			{
				throw new ApplicationException("Invalid Move XML");
			}
		}

		// Properties
		public IConnectionInfo SourceConnection
		{
			get
			{
				return _moveData.Source;
			}
		}

		public IConnectionInfo DestinationConnection
		{
			get
			{
				return _moveData.Destination;
			}
		}

		public string TableName
		{
			get
			{
				return _moveData.TableID;
			}
		}

		public string Command
		{
			get
			{
				return _moveData.Command;
			}
		}

		public DataTable PrimaryTable
		{
			get
			{
				return _moveData.PrimaryTable;
			}
		}

		public IMoveData MoveData
		{
			get
			{
				return _moveData;
			}
		}

		public TableMetaData GetTable(string tableName)
		{
			// A missing Hashtable key gives null, which triggers the XML lookup; an ID with no
			// Table node is not cached and returns null, so each such call searches again.
			TableMetaData metaData = (TableMetaData) _tableData[tableName];

			if (metaData == null)
			{
				// read the xml from the schema
				XmlNode tableNode = FindTableNode(tableName);
				if (tableNode != null)
				{
					metaData = new TableMetaData(tableNode, _moveData.SourceCommandType, _moveData.DestinationCommandType);
					_tableData.Add(tableName, metaData);
				}
			}
			return metaData;
		}

		public IAgent CleanupAgent
		{
			get
			{
				if (_cleanupAgent == null)
				{
					// Requires a MoveData root; with no CleanupAgent node the result is null, and
					// the lookup repeats on each call.
					XmlNode cleanupNode = _moveDoc.SelectSingleNode("MoveData").SelectSingleNode("CleanupAgent");
					_cleanupAgent = CreateAgent(cleanupNode);
				}
				return _cleanupAgent;
			}
		}

		public IAgent FinalCleanupAgent
		{
			get
			{
				if (_finalCleanupAgent == null)
				{
					XmlNode cleanupNode = _moveDoc.SelectSingleNode("MoveData").SelectSingleNode("FinalCleanupAgent");
					_finalCleanupAgent = CreateAgent(cleanupNode);
				}
				return _finalCleanupAgent;
			}
		}

		// Helper methods
		private XmlNode FindTableNode(string tableName)
		{
			XmlNode tablesNode = _moveDoc.SelectSingleNode("MoveData").SelectSingleNode("Database").SelectSingleNode("Tables");
			XmlNodeList tableNodes = tablesNode.SelectNodes("Table");
			for (int t = 0; t < tableNodes.Count; t++)
			{
				XmlNode tableNode = tableNodes.Item(t);
				// Each Table node must carry an ID attribute; comparison is exact string equality,
				// and the first match wins.
				if (tableNode.Attributes["ID"].Value == tableName)
				{
					return tableNode;
				}
			}
			return null;
		}

		/// <summary>
		/// Shared by all instances; reset at the start of each validation and set false by
		/// OnValidation when any validation event is raised.
		/// </summary>
		private static bool _isNodeValid = true;
		private static bool ValidateNode(XmlNode node)
		{
			_isNodeValid = true;

			Assembly assembly=Assembly.GetExecutingAssembly(); 
			// The schema is embedded in this assembly under this manifest resource name.
			string schemaName="Sage.Business.ELNETIA.Move.xsd"; 
			System.IO.Stream schemaStream=assembly.GetManifestResourceStream(schemaName);

			XmlTextReader schemaReader=new XmlTextReader(schemaStream); 
			// The node is read again from its serialized OuterXml so the validating reader can
			// walk it as a document.
			StringReader sr=new StringReader(node.OuterXml); 
			XmlReader xr=new XmlTextReader(sr); 
			// With a resolver that holds nothing, no external resources are fetched while validating
			// (a null resolver does the same on .NET, but Mono then ignores the schemas).
			XmlValidatingReader validatingReader=new XmlValidatingReader(xr); 
			validatingReader.XmlResolver = new System.Xml.Resolvers.XmlPreloadedResolver(System.Xml.Resolvers.XmlKnownDtds.None);
			validatingReader.ValidationType=ValidationType.Schema; 
			validatingReader.Schemas.Add(null,schemaReader);
			// With a handler attached, schema violations are reported to OnValidation instead of
			// thrown, so reading continues to the end and the flag records the failure.
			validatingReader.ValidationEventHandler +=new ValidationEventHandler(OnValidation); 
			
			try 
			{
				while (validatingReader.Read())
				{
					//We need to traverse the entire document 
				} 
			}
			catch (XmlException) 
			{
				throw;
			} 
	
			schemaReader.Close(); 
			schemaStream.Close(); 
			sr.Close(); 
			xr.Close(); 
			validatingReader.Close();
	
			return _isNodeValid;
		}
		
		private static void OnValidation(object sender, ValidationEventArgs args)
		{
			_isNodeValid=false;
		}

		private IAgent CreateAgent(XmlNode node)
		{
			IAgent agent = null;
			if (node != null)
			{
				// Codebase is resolved through PathRegistrar and joined to the assembly file name
				// with a backslash.
				string agentPath = string.Format(@"{0}\{1}", PathRegistrar.ResolveUrl(node.Attributes["Codebase"].Value), node.Attributes["Assembly"].Value);
				Assembly assembly = System.Reflection.Assembly.LoadFrom(agentPath);
				// CreateInstance returns null when the type name is not found in the loaded
				// assembly.
				agent = (IAgent) assembly.CreateInstance(node.Attributes["Type"].Value);
			}
			return agent;
		}
	}
}
