/*
 * Reads one table's settings from its XML node: the ID, primary-key column names, skip flags,
 * source and destination commands chosen by command type, related tables, and validator,
 * transformer and description agents. Commands are located once in the constructor. Agents are
 * created from their nodes on first request and kept. GetRelatedTable builds a new
 * RelatedTableMetaData on each call, passing the source command type on.
 */
namespace Sage.Business.ELNETIA
{
	using System;
	using System.Xml;
	using System.Data;
	using System.Reflection;
	using Sage.AOF;
	using Sage.Configuration;
	using Sage.Data.AOF;

	internal class TableMetaData
	{
		// all the information regarding the current table and related tables
		private XmlNode _tableNode;
		private string _sourceCommandType = string.Empty;

		// agents
		private IAgent _validator;
		private IAgent _transformer;
		private IAgent _descriptor;
		
		// commands
		private XmlNode _destinationCommandNode;
		private XmlNode _sourceCommandNode;

		public enum CommandType
		{
			Source,
			Destination
		}

		public TableMetaData(XmlNode tableNode, string sourceCommandType, string destinationCommandType)
		{
			_tableNode = tableNode;
			_sourceCommandType = sourceCommandType;
			// Commands are matched under the Commands element by their Type attribute; with no
			// match the node stays null, and CommandGroup and CommandName for that side cannot be
			// used.
			_destinationCommandNode = tableNode.SelectSingleNode(string.Format("Commands/Command[@Type='{0}']", destinationCommandType));
			// Reading the skip flags here evaluates their attributes at construction, so a missing
			// Commands element or a non-Boolean value throws now rather than later.
			bool skipInsert = SkipInsert;
			_sourceCommandNode = tableNode.SelectSingleNode(string.Format("Commands/Command[@Type='{0}']", sourceCommandType));
			bool skipDelte = SkipDelete;
		}

		// Properties
		public string TableName
		{
			get
			{
				return _tableNode.Attributes["ID"].Value;
			}
		}

		public string[] PrimaryKeyColumns
		{
			get
			{
				// Requires a PrimaryKey element; the order of its Column children sets the key
				// order DataSetHelper uses for keys and lookups.
				XmlNodeList columnNodes = _tableNode.SelectSingleNode("PrimaryKey").SelectNodes("Column");
				string[] primaryColumns = new string[columnNodes.Count];
				for (int c = 0; c < columnNodes.Count; c++)
				{
					primaryColumns[c] = columnNodes.Item(c).Attributes["Name"].Value;
				}
				return primaryColumns;
			}
		}

		public bool SkipDelete
		{
			get
			{
				if (_tableNode.SelectSingleNode("Commands").Attributes["SkipDelete"] != null)
				{
					// Convert.ToBoolean accepts "true" or "false" in any letter case and throws on
					// other text.
					return System.Convert.ToBoolean(_tableNode.SelectSingleNode("Commands").Attributes["SkipDelete"].Value);
				}

				return false;
			}
		}

		public bool SkipInsert
		{
			get
			{
				if (_tableNode.SelectSingleNode("Commands").Attributes["SkipInsert"] != null)
				{
					return System.Convert.ToBoolean(_tableNode.SelectSingleNode("Commands").Attributes["SkipInsert"].Value);
				}

				return false;
			}
		}

		public IAgent Validator
		{
			get
			{
				// With no ValidateAgent node the result is null, and the lookup repeats on each
				// call.
				if (_validator == null)
				{
					XmlNode validatorNode = _tableNode.SelectSingleNode("ValidateAgent");
					_validator = CreateAgent(validatorNode);
				}
				return _validator;
			}
		}

		public IAgent Transformer
		{
			get
			{
				if (_transformer == null)
				{
					XmlNode transformNode = _tableNode.SelectSingleNode("TransformAgent");
					_transformer = CreateAgent(transformNode);
				}
				return _transformer;
			}
		}

		public IAgent Descriptor
		{
			get
			{
				if (_descriptor == null)
				{
					XmlNode descriptorNode = _tableNode.SelectSingleNode("DescriptionAgent");
					_descriptor = CreateAgent(descriptorNode);
				}
				return _descriptor;
			}
		}

		public string CommandGroup(CommandType type)
		{
			// Any value other than Source selects the destination command.
			if (type == CommandType.Source)
			{
				return _sourceCommandNode.Attributes["CommandGroup"].Value;
			}
			else
			{
				return _destinationCommandNode.Attributes["CommandGroup"].Value;
			}
		}

		public string CommandName(CommandType type)
		{
			if (type == CommandType.Source)
			{
				return _sourceCommandNode.Attributes["CommandName"].Value;
			}
			else
			{
				return _destinationCommandNode.Attributes["CommandName"].Value;
			}
		}

		public int NumberOfRelatedTables()
		{
			XmlNode relatedTableNode = _tableNode.SelectSingleNode("RelatedTables");
			if (relatedTableNode != null)
			{
				XmlNodeList relatedTables = relatedTableNode.SelectNodes("RelatedTable");
				if (relatedTables != null)
				{
					return relatedTables.Count;
				}
			}
			return 0;
		}

		public RelatedTableMetaData GetRelatedTable(int index)
		{
			XmlNode relatedTableNode = _tableNode.SelectSingleNode("RelatedTables");
			if (relatedTableNode != null)
			{
				XmlNodeList relatedTables = relatedTableNode.SelectNodes("RelatedTable");
				// The index counts RelatedTable children from zero, as NumberOfRelatedTables
				// counts them; an index at or past that count throws.
				if (index >= relatedTables.Count)
				{
					throw new ApplicationException("Invalid Index");
				}
				XmlNode tableNode = relatedTables.Item(index);
				return new RelatedTableMetaData(tableNode, _sourceCommandType);
			}
			// Null when there is no RelatedTables element, matching NumberOfRelatedTables
			// returning 0.
			return null;
		}

		public static IAgent CreateAgent(XmlNode node)
		{
			IAgent agent = null;
			if (node != null)
			{
				// Codebase is resolved through PathRegistrar and joined with a backslash, so a
				// Codebase resolving to X and an Assembly of Y.dll load X\Y.dll.
				string agentPath = string.Format(@"{0}\{1}", PathRegistrar.ResolveUrl(node.Attributes["Codebase"].Value), node.Attributes["Assembly"].Value);
				Assembly assembly = Assembly.LoadFrom(agentPath);
				string type = node.Attributes["Type"].Value;
				agent = (IAgent) assembly.CreateInstance(type);
			}
			return agent;
		}
	}
}
