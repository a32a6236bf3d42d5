using System;
using System.Collections;
using System.Data;
using System.IO;
using Sage.AOF;
using Sage.Configuration;

namespace Sage.Business.AOF
{
	/// <summary>
	/// Base of the entity builders whose data comes from metadata views kept as XML files: a schema
	/// file (name.sch) and a data file (name.dta) in the application data metadata folder.
	/// </summary>
	public abstract class XMLMetaDataBuilderBase : IEntityBuilder
	{
		public abstract DataSet BuildEntityData(IEntityService entityService, string entityName, string operationSet, Hashtable parameters, WorkingSet sessionState, bool readOnly, bool useLocks);

		/// <summary>
		/// Reads the metadata view <paramref name="tableName"/>, from the application data folder, or
		/// else as the program ships it (the shared folder's metadata). A missing schema file throws; a
		/// data file that is missing or can't be read leaves the table empty.
		/// </summary>
		public static DataTable ReadTable(string tableName)
		{
			DataTable dataTable = new DataTable();
			string metaDataDir = PathRegistrar.ResolveUrl("tspath://accounting.applicationdata/metadata");
			if (!File.Exists(Path.Combine(metaDataDir, tableName + ".sch")))
			{
				metaDataDir = PathRegistrar.ResolveUrl("tspath://shared/metadata");
			}

			using (Stream schema = File.Open(Path.Combine(metaDataDir, tableName + ".sch"), FileMode.Open, FileAccess.Read))
			{
				dataTable.ReadXmlSchema(schema);
			}
			try
			{
				using (Stream data = File.Open(Path.Combine(metaDataDir, tableName + ".dta"), FileMode.Open, FileAccess.Read))
				{
					dataTable.ReadXml(data);
				}
			}
			catch (Exception)
			{
			}
			return dataTable;
		}
	}
}
