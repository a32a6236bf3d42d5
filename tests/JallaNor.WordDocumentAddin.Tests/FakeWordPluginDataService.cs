/*
 * Answers the data-service calls from XML built in memory, with no data source behind it. Each
 * data path is parsed, and its last Table element decides the answer: Job gets the fixed
 * relationship list, while any other table gets none. Fields are the table name followed by Id,
 * Name and Site. Path-building methods append Table or Field elements to the path, while a logical
 * relationship starts a new path. The members the tests don't use throw NotSupportedException.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using JallaNor.WordDocumentAddinSupport.Services;

namespace JallaNor.WordDocumentAddin.Tests
{
	/// <summary>
	/// A document type's data service over three tables: Job (current entity) with a one-to-one Customer and a
	/// one-to-many Contacts. Data paths are DataSelection XML with Table and Field elements under DataPath.
	/// </summary>
	public class FakeWordPluginDataService : BaseWordPluginDataService
	{
		/// <summary>
		/// Relationship entries are addressed by position, so Contacts is 0, Customer 1 and Notes
		/// 2; Notes is logical and has no field mappings.
		/// </summary>
		public const string Relationships =
			"<Relationships>" +
			"<Relationship Description='Contacts' FullDestinationTableName='Contact' IsOneToOneRelationship='false'>" +
			"<FieldMapping FullSourceFieldName='Job.Id' FullDestinationFieldName='Contact.JobId'/>" +
			"<FieldMapping FullSourceFieldName='Job.Site' FullDestinationFieldName='Contact.Site'/></Relationship>" +
			"<Relationship Description='Customer' FullDestinationTableName='Customer' IsOneToOneRelationship='true'>" +
			"<FieldMapping FullSourceFieldName='Job.CustomerId' FullDestinationFieldName='Customer.Id'/></Relationship>" +
			"<Relationship Description='Notes' FullDestinationTableName='Note' IsLogicalRelationship='true' IsOneToOneRelationship='true'/>" +
			"</Relationships>";

		/// <summary>
		/// Tests set this to false to make every table report no child relationships.
		/// </summary>
		public bool HasChildRelationships = true;

		public static string LastTable(string strDataPath)
		{
			// Example: a path holding Job then Customer gives Customer; Last throws when the path
			// has no Table element.
			return XDocument.Parse(strDataPath).Descendants("Table").Last().Attribute("Name").Value;
		}

		private static string AddElement(string strDataPath, XElement element)
		{
			XDocument doc = XDocument.Parse(strDataPath);
			// The new element goes after the existing ones, so later segments and fields follow
			// earlier ones in document order.
			doc.Root.Element("DataPath").Add(element);
			return doc.ToString();
		}

		public override string CreateDataPathToCurrentEntity()
		{
			return "<DataSelection><DataPath><Table Name='Job'/></DataPath></DataSelection>";
		}

		public override string GetFields(string strDataPath)
		{
			string table = LastTable(strDataPath);
			// For Customer this yields CustomerId, CustomerName and CustomerSite, with full
			// descriptions such as "Customer Name"; only Site is marked custom.
			return "<Fields>" + string.Concat(new[] { "Id", "Name", "Site" }.Select(name =>
				"<Field><Name>" + table + name + "</Name><IsCustomField>" + (name == "Site" ? "true" : "false") +
				"</IsCustomField><FullDescription>" + table + " " + name + "</FullDescription></Field>")) + "</Fields>";
		}

		public override string GetRelationships(string strDataPath, bool bIncludeLogicalTableRelationships)
		{
			// The logical-table flag is ignored; only Job has relationships, so browsing from
			// Customer offers nothing.
			return LastTable(strDataPath) == "Job" ? Relationships : "<Relationships/>";
		}

		private static string Destination(string strRelationships, int nEntry)
		{
			// nEntry counts Relationship elements from zero; ElementAt throws when it is past the
			// last one.
			return XDocument.Parse(strRelationships).Root.Elements("Relationship").ElementAt(nEntry).Attribute("FullDestinationTableName").Value;
		}

		public override string CreateDataPathToLogicalTable(string strRelationships, int nRelationshipsEntry)
		{
			// The source path is discarded: the result holds only the destination table.
			return "<DataSelection><DataPath><Table Name='" + Destination(strRelationships, nRelationshipsEntry) + "'/></DataPath></DataSelection>";
		}

		public override string AddRelativePathSegment(string strRelationships, int nRelationshipsEntry, string strDataPath)
		{
			return AddElement(strDataPath, new XElement("Table", new XAttribute("Name", Destination(strRelationships, nRelationshipsEntry))));
		}

		public override string AddSelectedDataFieldName(string strFieldName, bool bIsCustomField, string strDataPath)
		{
			return AddElement(strDataPath, new XElement("Field", new XAttribute("Name", strFieldName), new XAttribute("IsCustom", bIsCustomField)));
		}

		public override string GetTableDescription(string strDataPath)
		{
			return LastTable(strDataPath);
		}

		public override bool DoesTableHaveChildRelationships(bool bIncludeOneToManyRelationships, bool bIncludeLogicalTableRelationships, string strDataPath)
		{
			return HasChildRelationships;
		}

		public override string DefaultDocumentPath { get { throw new NotSupportedException(); } }
		public override string DefaultDocumentLocationText { get { throw new NotSupportedException(); } }
		public override string GetTableColumnHeadingText(string strFieldName, string strDataPath) { throw new NotSupportedException(); }
		public override string GetTableData(string strDataPath) { throw new NotSupportedException(); }
		public override bool LinkDocumentToEntity(string strDocumentPath) { throw new NotSupportedException(); }
	}
}
