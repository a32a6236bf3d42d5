using JallaNor.WordDocumentAddinSupport.Services;
using JallaNor.WordDocumentAddinSupport.WordDocuments;
using VelreLor.WordDocumentPlugin.TableRelationshipFunctions;
using Sage.Business.AOF.Services;
using Sage.Data.ELNETIA;
using Sage.IO;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace VelreLor.WordDocumentPlugin.Services
{
	/// <summary>
	/// ELNETIA300 specific data for Word documents. The context gives the company data folder, the entity's
	/// data file and table ID, and the entity's key; relationships, field lists and table data come from the
	/// table relationships interface in TSPrint.dll.
	/// </summary>
	public class ELNETIA300WordPluginDataService : BaseWordPluginDataService
	{
		public ELNETIA300WordPluginDataService()
		{
		}

		private string ContextValue(string strName)
		{
			string strValue;
			return ContextInformationVariableDictionary.TryGetValue(strName, out strValue) ? strValue : "";
		}

		/// <summary>Documents are kept in the server's shared directory.</summary>
		public override string DefaultDocumentPath => DocumentPaths.ServerSharedDirectory;

		public override string DefaultDocumentLocationText => DefaultDocumentPath;

		/// <summary>
		/// A data path whose one segment is the current entity's table: the Filename and TableID of the
		/// context, keyed by the entity ID placeholder that ResolveDataPaths fills in.
		/// </summary>
		public override string CreateDataPathToCurrentEntity()
		{
			return new XElement("DataSelection",
				new XElement("DataPath",
					new XElement("Table",
						new XAttribute("Filename", ContextValue("Filename")),
						new XAttribute("TableID", ContextValue("TableID")),
						new XAttribute("Description", EntitiesLabel ?? ""),
						new XAttribute("RelationshipIndex", -1)))).ToString();
		}

		/// <summary>The engine's table relationships XML (/Relationships/Relationship).</summary>
		public override string GetRelationships(string strDataPath, bool bIncludeLogicalTableRelationships)
		{
			string strRelationshipsXML = "";
			NativeMethods.InitializeTableRelationshipsTask(false);
			try
			{
				NativeMethods.GetTableRelationships(ref strRelationshipsXML);
			}
			finally
			{
				NativeMethods.CleanUpTableRelationshipsTask();
			}
			return strRelationshipsXML;
		}

		public override string CreateDataPathToLogicalTable(string strRelationships, int nRelationshipsEntry)
		{
			return AddRelativePathSegment(strRelationships, nRelationshipsEntry, new XElement("DataSelection", new XElement("DataPath")).ToString());
		}

		/// <summary>Appends the destination table of relationship nRelationshipsEntry as the path's last segment.</summary>
		public override string AddRelativePathSegment(string strRelationships, int nRelationshipsEntry, string strDataPath)
		{
			XElement relationship = XDocument.Parse(strRelationships).XPathSelectElements("/Relationships/Relationship").ElementAt(nRelationshipsEntry);
			XDocument dataPath = XDocument.Parse(strDataPath);
			dataPath.XPathSelectElement("/DataSelection/DataPath").Add(
				new XElement("Table",
					new XAttribute("Filename", (string)relationship.Attribute("DestinationFilename") ?? ""),
					new XAttribute("TableID", (string)relationship.Attribute("DestinationTableID") ?? ""),
					new XAttribute("Description", (string)relationship.Attribute("Description") ?? ""),
					new XAttribute("RelationshipIndex", nRelationshipsEntry)));
			return dataPath.ToString();
		}

		public override string AddSelectedDataFieldName(string strFieldName, bool bIsCustomField, string strDataPath)
		{
			XDocument dataPath = XDocument.Parse(strDataPath);
			dataPath.XPathSelectElement("/DataSelection/DataPath").Elements().Last().Add(
				new XElement("Field", new XAttribute("Name", strFieldName), new XAttribute("IsCustom", bIsCustomField)));
			return dataPath.ToString();
		}

		/// <summary>The database schema XML of the path's last table.</summary>
		public override string GetFields(string strDataPath)
		{
			XElement table = GetLastPathSegmentElement(strDataPath);
			string strSchemaXML = "";
			NativeMethods.InitializeTableRelationshipsTask(true);
			try
			{
				NativeMethods.GetDatabaseSchema(ContextValue("CompanyDataFolder"), (string)table.Attribute("Filename"),
					(int)table.Attribute("TableID"), ref strSchemaXML);
			}
			finally
			{
				NativeMethods.CleanUpTableRelationshipsTask();
			}
			return strSchemaXML;
		}

		public override string GetTableDescription(string strDataPath)
		{
			return (string)GetLastPathSegmentElement(strDataPath).Attribute("Description");
		}

		public override string GetTableColumnHeadingText(string strFieldName, string strDataPath)
		{
			return strFieldName;
		}

		/// <summary>
		/// The rows of the path's last relationship for the current entity, with the selected fields' values.
		/// </summary>
		public override string GetTableData(string strDataPath)
		{
			XElement table = GetLastPathSegmentElement(strDataPath);
			int nTableID = (int)table.Attribute("TableID");
			string[] straKeyValues = { ContextValue("EntityID") };
			string strFieldValuesXML;
			NativeMethods.InitializeTableRelationshipsTask(true);
			try
			{
				int[] naFieldNumbers = table.Elements("Field").Select(field => GetFieldNumber(nTableID, (string)field.Attribute("Name"))).ToArray();
				NativeMethods.GetTableData((int)table.Attribute("RelationshipIndex"), 0, ref straKeyValues, ref naFieldNumbers, out strFieldValuesXML);
			}
			finally
			{
				NativeMethods.CleanUpTableRelationshipsTask();
			}
			return strFieldValuesXML;
		}

		private static int GetFieldNumber(int nTableID, string strFieldName)
		{
			for (int i = 0; i < NativeMethods.GetNumberTableFields(nTableID); i++)
			{
				int nType = 0, nLength = 0, nNumber = 0;
				string strName = "", strDescription = "";
				if (NativeMethods.GetTableField(nTableID, i, ref nType, ref nLength, ref strName, ref strDescription, ref nNumber)
					&& string.Equals(strName, strFieldName, StringComparison.OrdinalIgnoreCase))
					return nNumber;
			}
			throw new ArgumentException(strFieldName);
		}

		/// <summary>
		/// Adds the document to the attachments of the context's entity (its table file's row keyed by the entity
		/// ID) in the company's data, as the attachments dialog adds a file: its name, its shared location where
		/// one is found, its time of change and the user. A document already attached stays as it is.
		/// </summary>
		public override bool LinkDocumentToEntity(string strDocumentPath)
		{
			DataTable entities = new DataTable(ContextValue("Filename"));
			entities.PrimaryKey = new[] { entities.Columns.Add("EntityID") };
			DataRow entity = entities.Rows.Add(ContextValue("EntityID"));
			AttachmentsService attachmentsService = new AttachmentsService(
				new AccountingConnectionInfo(ContextValue("CompanyDataFolder"), Environment.UserName, string.Empty));
			DataSet attachments = attachmentsService.GetAttachments(entity);
			string strLocation = PathUtils.GetUNCPathForFilePath(strDocumentPath);
			if (attachments.Tables[0].Rows.Cast<DataRow>().Any(row => string.Equals((string)row["Location"], strLocation, StringComparison.OrdinalIgnoreCase)))
				return true;
			AttachmentsService.AddNewAttachment(attachments.ExtendedProperties.Contains("IsPervasiveData"), entity, attachments.Tables[0],
				Path.GetFileName(strDocumentPath), "", strLocation, File.GetLastWriteTime(strDocumentPath),
				Environment.UserDomainName + "\\" + Environment.UserName);
			attachmentsService.UpdateAttachments(entity, attachments);
			return true;
		}
	}
}
