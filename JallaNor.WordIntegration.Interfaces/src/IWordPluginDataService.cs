/*
 * A document type fills Word documents through this contract: properties give its context,
 * permissions and default document location, and methods take a data-path string to list fields
 * and relationships, build or extend paths, and read or set table settings and data.
 */
using System;
using System.Collections.Generic;

namespace JallaNor.WordIntegration.Interfaces
{
   /// <summary>
   /// A document type's data for Word documents: its context, permissions, default document location,
   /// and the data paths, fields and table data that fill a document's content controls.
   /// </summary>
   public interface IWordPluginDataService
   {
      string ContextInformation { get; set; }
      Dictionary<string, string> ContextInformationVariableDictionary { get; set; }
      string DocumentType { get; set; }
      string EntitiesLabel { get; set; }
      bool HasPermissionForManageTemplates { get; set; }
      bool HasPermissionForCreateDocuments { get; set; }
      string DefaultDocumentPath { get; }
      string DefaultDocumentLocationText { get; }

      string GetFields(string strDataPath);
      string GetRelationships(string strDataPath, bool bIncludeLogicalTableRelationships);
      string CreateDataPathToCurrentEntity();
      /// <summary>
      /// Takes a relationships string, as GetRelationships returns it, and the index of one entry
      /// in that string.
      /// </summary>
      string CreateDataPathToLogicalTable(string strRelationships, int nRelationshipsEntry);
      string AddRelativePathSegment(string strRelationships, int nRelationshipsEntry, string strDataPath);
      string AddSelectedDataFieldName(string strFieldName, bool bIsCustomField, string strDataPath);
      string GetTableDescription(string strDataPath);
      string GetTableColumnHeadingText(string strFieldName, string strDataPath);
      string GetTableData(string strDataPath);
      bool LinkDocumentToEntity(string strDocumentPath);
      string SetIsTableData(bool bIsTableData, string strDataPath);
      /// <summary>
      /// The result is nullable, so an implementation can report that the path holds no setting at
      /// all rather than true or false.
      /// </summary>
      bool? GetIsTableData(string strDataPath);
      string SetShowColumnHeadingText(bool bShowColumnHeadingText, string strDataPath);
      bool? GetShowColumnHeadingText(string strDataPath);
      string SetTableTitle(string strTitle, string strDataPath);
      string GetTableTitle(string strDataPath);
      bool DoesTableHaveChildRelationships(bool bIncludeOneToManyRelationships, bool bIncludeLogicalTableRelationships, string strDataPath);
      /// <summary>
      /// Works on the caller's dictionary in place, since nothing is returned.
      /// </summary>
      void ResolveDataPaths(Dictionary<string, string> dictionary);
      Tuple<bool, string> VerifyAttachmentLocation(string location);
   }
}
