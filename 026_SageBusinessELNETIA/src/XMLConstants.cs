/*
 * Collects internal string constants on a struct; as const members they are read through the type,
 * with no instance. Each value is the same text as its identifier, so XMLConstants.Table yields
 * "Table", and renaming an identifier without its value, or the reverse, breaks that match.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;
using Sage.Data.AOF;
using Sage.Diagnostics;

namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// Summary description for XmlToken.
	/// </summary>
	internal struct XMLConstants
	{
		internal const string MoveData = "MoveData";
		internal const string ID = "ID";
		internal const string Source = "Source";
		internal const string Destination = "Destination";
		internal const string ConnectionType = "ConnectionType";
		internal const string UseCurrentConnection = "UseCurrentConnection";
		internal const string DataFolderPath = "DataFolderPath";
		internal const string InitialTable = "InitialTable";
		internal const string Command = "Command";
		internal const string Database = "Database";
		internal const string Tables = "Tables";
		/// <summary>
		/// Table and Tables, like RelatedTable and RelatedTables, differ only by the final s, so a
		/// typo swaps one for the other.
		/// </summary>
		internal const string Table = "Table";
		internal const string DestCommand = "DestCommand";
		internal const string SourceCommand = "SourceCommand";
		/// <summary>
		/// These two values are the same text as the working-set keys that TableReader and
		/// UpdateTableAgent pass to agents.
		/// </summary>
		internal const string CommandGroup = "CommandGroup";
		internal const string CommandName = "CommandName";
		internal const string PrimaryKey = "PrimaryKey";
		internal const string Column = "Column";
		internal const string Name = "Name";	
		internal const string ValidateAgent = "ValidateAgent";
		internal const string TransformAgent = "TransformAgent";
		internal const string DescriptionAgent = "DescriptionAgent";
		internal const string Codebase = "Codebase";
		internal const string Assembly = "Assembly";
		internal const string Type = "Type";
		internal const string RelatedTables = "RelatedTables";
		internal const string RelatedTable = "RelatedTable";
		internal const string Parameter = "Parameter";
		internal const string ParentColumn = "ParentColumn";
		internal const string CleanupAgent = "CleanupAgent";
		internal const string FinalCleanupAgent = "FinalCleanupAgent";
	}
}
