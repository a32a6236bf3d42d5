/*
 * Describes one related table from its XML node: its ID, the source Command of the given type with
 * its Parameter children, an optional CommandAgent of that type, and an optional file attribute.
 * The Parameters method maps each parameter's ParentColumn value in a parent row to the name it is
 * passed under, so callers can read the related rows for that parent.
 */
namespace Sage.Business.ELNETIA
{
	using System;
	using System.Data;
	using System.Xml;
	using Sage.AOF;
	using Sage.Configuration;

	internal class RelatedTableMetaData
	{
		private XmlNode _tableNode;
		private XmlNode _tableCommandNode;
		private XmlNode _tableCommandAgentNode;
		private WorkingSet _parameters;
		private IAgent _commandAgent;
		private string _tableName = string.Empty;

		public RelatedTableMetaData(XmlNode tableNode, string sourceCommandType)
		{
			_tableNode = tableNode;
			_tableName = tableNode.Attributes["ID"].Value;
			// CommandGroup, CommandName and the parameter methods read this node, so they require
			// a Command child whose Type matches the source command type.
			_tableCommandNode = tableNode.SelectSingleNode(string.Format("Command[@Type='{0}']", sourceCommandType));
			_tableCommandAgentNode = tableNode.SelectSingleNode(string.Format("CommandAgent[@CommandType='{0}']", sourceCommandType));
		}

		public string TableName
		{
			get { return _tableName; }
		}

		public string CommandGroup
		{
			get
			{
				return _tableCommandNode.Attributes["CommandGroup"].Value;
			}
		}

		public string CommandName
		{
			get
			{
				return _tableCommandNode.Attributes["CommandName"].Value;
			}
		}

		public IAgent CommandAgent
		{
			get
			{
				// With no CommandAgent node the result is null, and the lookup repeats on each
				// call.
				if (_commandAgent == null)
				{
					_commandAgent = TableMetaData.CreateAgent(_tableCommandAgentNode);
				}
				return _commandAgent;
			}
		}

		public string OptionalFile
		{
			get
			{
				// An empty string means the attribute is absent.
				if (_tableNode.Attributes["SkipTableIfFileDoesNotExist"] != null)
				{
					return _tableNode.Attributes["SkipTableIfFileDoesNotExist"].Value;
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// Parameters used to read data from the source database.
		/// </summary>
		public WorkingSet Parameters(DataRow parentRow)
		{
			// Throws when the command has no Parameter children, so callers check
			// ContainsParameters first.
			if (!ContainsParameters())
			{
				throw new ApplicationException("No parameters exist.");
			}

			_parameters = null;
			if (_parameters == null)
			{
				// The set is built again from the given parent row on every call.
				_parameters = new WorkingSet();
				XmlNodeList parameterNodes = _tableCommandNode.SelectNodes("Parameter");
				for (int p = 0; p < parameterNodes.Count; p++)
				{
					XmlNode parameterNode = parameterNodes.Item(p);
					// Example: a Parameter with ParentColumn="OrderID" and Name="Id" adds the
					// parent row's OrderID value under the name Id.
					object value = parentRow[parameterNode.Attributes["ParentColumn"].Value];
					((Sage.AOF.WorkingSetV1)_parameters).AddValue(parameterNode.Attributes["Name"].Value, value);
				}
			}
			return _parameters;
		}

		public bool ContainsParameters()
		{
			XmlNodeList parameterNodes = _tableCommandNode.SelectNodes("Parameter");
			if ((parameterNodes != null) && (parameterNodes.Count > 0))
			{
				return true;
			}
			return false;
		}

		public bool UseCommandAgent()
		{
			if (_tableCommandAgentNode != null)
			{
				return true;
			}
			return false;
		}

		public string GetFieldValueFromParameters(DataRow parentRow)
		{
			string fieldValue = "";

			if (!ContainsParameters())
			{
				throw new ApplicationException("No parameters exist.");
			}

			XmlNodeList parameterNodes = _tableCommandNode.SelectNodes("Parameter");
			// Only a single-parameter command yields a value; with two or more parameters the
			// result stays an empty string.
			if (parameterNodes.Count == 1)
			{
				XmlNode parameterNode = parameterNodes.Item(0);
				fieldValue = parentRow[parameterNode.Attributes["ParentColumn"].Value].ToString();
			}
			return fieldValue;
		}
	}
}
