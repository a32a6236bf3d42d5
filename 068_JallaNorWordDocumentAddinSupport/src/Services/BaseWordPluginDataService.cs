using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Sage.IO;
using JallaNor.WordIntegration.Interfaces;
using JallaNor.WordDocumentAddinSupport.Properties;

namespace JallaNor.WordDocumentAddinSupport.Services
{
   /// <summary>
   /// This is a partial implementation of the IWordPluginDataService interface.
   /// This is an abstract class however so although it is intended as a fairly
   /// complete implementation of the functionality required, it is not a complete
   /// implementation of: IWordPluginDataService. 
   /// 
   /// So the purpose of this class is to be useful to people that want to implement
   /// the IWordPluginDataService.
   /// </summary>
   public abstract class BaseWordPluginDataService : IWordPluginDataService
   {

      #region Static readonly fields

      /// <summary>
      /// Placeholder text for the current entity ID, written with percent signs on both sides;
      /// implementations that use it look for this exact string, so changing it breaks their
      /// matching.
      /// </summary>
      protected static string EntityIDSymbolName
      {
         get { return "%EntityID%"; }
      }

      #endregion

      #region Static utility methods

      /// <summary>
      /// Creates an XPath fragment that converts a given XPath argument (e.g. '@Name')
      /// to lower case. e.g. "translate(@Name, 'ABCDEF...Z', 'abcdef...z')"
      /// </summary>
      /// <param name="strArgument">The argument.</param>
      /// <returns>The XPath fragment which when evaluated, will convert the argument
      /// to lower case.</returns>
      protected static string GetToLowerXPathFragment(string strArgument)
      {
         // Only the ASCII letters A to Z are mapped, because XPath 1.0 has no lower-case function;
         // accented capitals stay as they are.
         return string.Format(
            "translate({0}, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz')",
            strArgument);
      }

      /// <summary>
      /// Expects a DataSelection root with a DataPath child and returns that child's elements in
      /// document order. A missing DataPath gives a null reference exception, and text that is not
      /// XML fails in Parse.
      /// </summary>
      protected static IEnumerable<XElement> GetPathSegmentElements(string strDataPath)
      {
         XElement dataPathE = XDocument.Parse(strDataPath).XPathSelectElement("/DataSelection/DataPath");
         return dataPathE.Elements();
      }

      /// <summary>
      /// Returns null when the DataPath has no child elements.
      /// </summary>
      protected static XElement GetLastPathSegmentElement(string strDataPath)
      {
         return GetPathSegmentElements(strDataPath).LastOrDefault();
      }

      /// <summary>
      /// Copies the attribute by name and value only, so the new attribute is not tied to the
      /// element. It throws when the element lacks the attribute.
      /// </summary>
      protected static XAttribute CloneAttribute(XElement element, string strAttributeName)
      {
         XAttribute attrib = element.Attribute(strAttributeName);
         return new XAttribute(strAttributeName, attrib.Value);
      }

      #endregion 


      #region Private fields
      /// <summary>
      /// This is a place to stash the ContextInformation as a string
      /// </summary>
      private string _strContextInformation = "";


      #endregion

      #region Constructor

      /// <summary>
      /// Starts with an empty dictionary, so readers of ContextInformationVariableDictionary never
      /// see null before ContextInformation is set.
      /// </summary>
      public BaseWordPluginDataService()
      {
         // Initialize to an empty dictionary
         ContextInformationVariableDictionary = new Dictionary<string, string>();

         // Implementations no longer need to override these properties if they are fine with the default values.
         HasPermissionForManageTemplates = true;
         HasPermissionForCreateDocuments = true;
      }

      #endregion

      #region Pre-Processing of ContextInformation
      /// <summary>
      /// This method extracts all the child elements of the root Context element into a key value pair dictionary. 
      /// Inheritors can optionally override this, but if overriding, they must still make a call to this method
      /// in their extracting method. This way anything handed to the WordIntegration as ContextInformation will
      /// be available in their data service implementation if they post-process further.
      /// </summary>
      protected virtual void ExtractContextInformationVariables()
      {
         // A new dictionary on every call, so keys from earlier context XML never carry over. If
         // parsing fails it stays empty.
         ContextInformationVariableDictionary = new Dictionary<string, string>();
         try
         {

            // A root that is not Context makes elem null, and the foreach then throws into the
            // catch below, leaving the dictionary empty.
            XElement elem = XDocument.Parse(this.ContextInformation).XPathSelectElement("/Context");

            foreach (XElement element in elem.Elements())
            {
               // Only direct children of Context are read. A repeated element name overwrites, so
               // the last one wins; for example two <Id> children give the value of the second.
               ContextInformationVariableDictionary[element.Name.ToString()] = element.Value;
            }
         }
         catch
         {
            // An exception is not handled nor rethrown because the default for the Context when
            // this is not set is
            // <Context />
            // So calling CreateForDataPath without calling SetContextInformation never throws an exception
            // if a caller then calls ResolveDataPaths.
         }

      }

      /// <summary>
      /// <para>Gets the dictionary to find the extracted values from the ContextInformation XML.</para>
      /// </summary>
      public Dictionary<string, string> ContextInformationVariableDictionary { get; set; }

      #endregion



      #region IWordPluginDataService Members

      /// <summary>
      /// Gets the default path where documents are stored.
      /// </summary>
      public abstract string DefaultDocumentPath { get; }

      /// <summary>
      /// Gets the text describing the default document location.
      /// </summary>
      public abstract string DefaultDocumentLocationText { get; }

      /// <summary>
      /// <para>Sets the value of the ContextInformation property.</para>
      /// </summary>
      /// <value>The ContextInformation property. A string expected to contain an 
      /// xml document</value>
      public string ContextInformation
      {
         get { return _strContextInformation; }
         // Null is refused, but an empty string is accepted; it fails to parse and leaves the
         // variable dictionary empty.
         set
         {
            if (value == null)
            {
               throw new ArgumentNullException("ContextInformation");
            }
            _strContextInformation = value;
            // Extraction runs on each set and only after the field is stored, because
            // ExtractContextInformationVariables reads the ContextInformation property.
            ExtractContextInformationVariables();
         }
      }

      /// <summary>
      /// Gets or sets the document type.
      /// </summary>
      public string DocumentType { get; set; }

      /// <summary>
      /// Gets or sets the label used for the entities.
      /// </summary>
      public string EntitiesLabel { get; set; }

      /// <summary>
      /// Gets or sets whether the user may manage templates.
      /// </summary>
      public virtual bool HasPermissionForManageTemplates { get; set; }

      /// <summary>
      /// Gets or sets whether the user may create documents.
      /// </summary>
      public virtual bool HasPermissionForCreateDocuments { get; set; }

      /// <summary>
      /// Gets a collection of fields related to the entity specified in the ContextInformation.
      /// </summary>
      /// <param name="strDataPath">The data path to the current entity.</param>
      /// <returns>An XML string containing the available fields</returns>
      /// <remarks>This method may be used to select a custom logical table by specifying its
      /// name in the document properties. If specified, the collection of fields associated
      /// with the logical table will be returned.</remarks>
      public abstract string GetFields(string strDataPath);

      /// <summary>
      /// <para>Gets an XML string containing the related tables for the current entity</para>
      /// </summary>
      /// <param name="strDataPath">The data path to the current entity.</param>
      /// <param name="bIncludeLogicalTableRelationships">true to include logical table relationships;
      /// otherwise, false.</param>
      /// <returns>An XML string containing entity or logical table relationships.</returns>
      public abstract string GetRelationships(string strDataPath, bool bIncludeLogicalTableRelationships);

      /// <summary>
      /// <para>Gets an XML string contains a datapath to the current entity</para>
      /// </summary>
      /// <returns>An XML string containing a datapath</returns>
      public abstract string CreateDataPathToCurrentEntity();

      /// <summary>
      /// <para>Traverses one relationship string and produces an initial XML DataSelection with a DataPath to the
      /// nRelationshipsEntry entry in the relationship XML (created by GetRelationships())</para>
      /// </summary>
      /// <param name="strRelationships">An XML string containing the entity relationships (created by GetRelationships())</param>
      /// <param name="nRelationshipsEntry">An integer specifying the entry in the relationship XML to traverse</param>
      /// <returns>An XML string containing a datapath</returns>
      public abstract string CreateDataPathToLogicalTable(string strRelationships, int nRelationshipsEntry);

      /// <summary>
      /// <para>Returns a data structure combining the data path to a related entity with data needed to extend that
      /// structure to include data from the next relationship.</para>
      /// </summary>
      /// <param name="strRelationships">An XML string containing the entity relationships (created by GetRelationships())</param>
      /// <param name="nRelationshipsEntry">An integer specifying the entry in the relationship XML needed to extend the data path that has been passed in</param>
      /// <param name="strDataPath">XML string containing a datapath (created by CreateForCurrentEntity() or AddRelativePathSegment())</param>
      /// <returns>An XML string containing a datapath which extends that data path that has been passed in to include the next relationships</returns>
      public abstract string AddRelativePathSegment(string strRelationships, int nRelationshipsEntry, string strDataPath);

      /// <summary>
      /// <para>Adds a selected field to a Data Path structure.</para>
      /// </summary>
      /// <param name="strFieldName">XML string containing name of the field selected</param>
      /// <param name="bIsCustomField">Indicate custom or not custom</param>
      /// <param name="strDataPath">A data path. Must be non-null.</param>
      /// <returns>An XML string containing a Data Path</returns>
      public abstract string AddSelectedDataFieldName(string strFieldName, bool bIsCustomField, string strDataPath);

      /// <summary>
      /// <para>Returns a text description for a datapath</para>
      /// </summary>
      /// <param name="strDataPath">A data path</param>
      /// <returns>A string containing a text description of a datapath</returns>
      public abstract string GetTableDescription(string strDataPath);

      /// <summary>
      /// <para>Returns text suitable for displaying as a table column heading</para>
      /// </summary>
      /// <param name="strFieldName">A string</param>
      /// <param name="strDataPath">A data path.</param>
      /// <returns>A string containing text suitable for displaying as a table column heading</returns>
      public abstract string GetTableColumnHeadingText(string strFieldName, string strDataPath);

      /// <summary>
      /// <para>Gets an XML string with data for a table that contains selected fields</para>
      /// </summary>
      /// <param name="strDataPath">A data path</param>
      /// <returns>An XML string with data for a table</returns>
      /// <remarks>
      /// Below is an example of XML of expected structure for table data:
      /// 
      ///  <DataTable>\
      ///      <row valueTable1Column1="Value" valueTable1Column2="Value" />
      ///  </DataTable>\
      ///      
      /// Any attributes added to the axis must ahve their first character as an alpha character, although
      /// attribute names case insensitive, and can then contain a-z and A-z as well as 0-9 and the underscore.
      /// No spaces, dashes or dots are permitted
      /// </remarks>
      public abstract string GetTableData(string strDataPath);

      /// <summary>
      /// <para>Links the document to the current entity</para>
      /// </summary>
      /// <param name="strDocumentPath">The path to the serverside document</param>
      /// <returns>True is linking was completed, otherwise false</returns>
      public abstract bool LinkDocumentToEntity(string strDocumentPath);

      /// <summary>
      /// Creates a DataSelection XML with the desired value for IsTableData attribute, given an
      /// existing DataSelection XML fragment.
      /// </summary>
      /// <param name="bIsTableData"></param>
      /// <param name="strDataPath"></param>
      /// <returns></returns>
      public virtual string SetIsTableData(bool bIsTableData, string strDataPath)
      {
         // Any parse failure, a null path, or a root other than DataSelection gives null, never an
         // exception, so callers must check for null.
         try
         {
            XDocument doc = XDocument.Parse(strDataPath);
            XElement dataSelection = doc.XPathSelectElement("/DataSelection");
            if (dataSelection != null)
            {
               // Stored as the lower-case text "true" or "false", because GetIsTableData compares
               // against "true" exactly.
               dataSelection.SetAttributeValue("IsTableData", (bIsTableData ? "true" : "false"));

               return doc.ToString();
            }
         }
         catch
         {
            // Any exception returns null.
         }

         return null;
      }

      /// <summary>
      /// Examine's the DataSelection XML and returns the true or false value for IsTableData, or if not found,
      /// returns null.
      /// </summary>
      /// <param name="strDataPath"></param>
      /// <returns></returns>
      public virtual bool? GetIsTableData(string strDataPath)
      {
         // Null means unknown: the XML does not parse, the root is wrong, or the attribute is
         // missing. Any value other than "true", including "True", reads as false.
         try
         {
            // Can return null if the strDataPath has no DataSelection element, or the method could
            // blow up if there is no IsTableData attribute; Regardless it boils down to returning null
            // in that case, or returning true/false based on what value is found only when the attribute
            // is present.
            XElement dataSelection = XDocument.Parse(strDataPath).XPathSelectElement("/DataSelection");
            if (dataSelection != null)
            {
               return (dataSelection.Attribute("IsTableData").Value == "true");
            }
         }
         catch
         {
            // Any exception returns null.
         }

         return null;
      }

      /// <summary>
      /// Creates a DataSelection XML with the given value for the ShowColumnHeadingText attribute
      /// based on the existing strDataPath.
      /// </summary>
      /// <param name="bShowColumnHeadingText"></param>
      /// <param name="strDataPath"></param>
      /// <returns></returns>
      public virtual string SetShowColumnHeadingText(bool bShowColumnHeadingText, string strDataPath)
      {
         // Same contract as SetIsTableData: it returns null on any failure.
         try
         {
            XDocument doc = XDocument.Parse(strDataPath);
            XElement dataSelection = doc.XPathSelectElement("/DataSelection");
            if (dataSelection != null)
            {
               // Written in lower case to match the exact comparison in GetShowColumnHeadingText.
               dataSelection.SetAttributeValue("ShowColumnHeadingText", (bShowColumnHeadingText ? "true" : "false"));

               return doc.ToString();
            }
         }
         catch
         {
            // Any exception returns null.
         }

         return null;
      }

      /// <summary>
      /// Examine's the DataSelection XML and returns the true or false value for ShowColumnHeadingText, or if not found,
      /// returns null.
      /// </summary>
      /// <param name="strDataPath"></param>
      /// <returns></returns>
      public virtual bool? GetShowColumnHeadingText(string strDataPath)
      {
         try
         {
            // Can return null if the strDataPath has no DataSelection element, or the method could
            // blow up if there is no ShowColumnHeadingText attribute; Regardless it boils down to returning null
            // in that case, or returning true/false based on what value is found only when the attribute
            // is present.
            XElement dataSelection = XDocument.Parse(strDataPath).XPathSelectElement("/DataSelection");
            if (dataSelection != null)
            {
               return (dataSelection.Attribute("ShowColumnHeadingText").Value == "true");
            }
         }
         catch
         {
            // Any exception returns null.
         }

         return null;
      }

      /// <summary>
      /// Adds the table title to an existing structure
      /// </summary>
      /// <param name="strTitle"></param>
      /// <param name="strDataPath"></param>
      /// <returns></returns>
      public virtual string SetTableTitle(string strTitle, string strDataPath)
      {
         try
         {
            XDocument doc = XDocument.Parse(strDataPath);
            XElement dataSelection = doc.XPathSelectElement("/DataSelection");
            if (dataSelection != null)
            {
               // A null title removes the TableTitle attribute, because SetAttributeValue deletes
               // the attribute when given null.
               dataSelection.SetAttributeValue("TableTitle", strTitle);

               return doc.ToString();
            }
         }
         catch
         {
            // Any exception returns null.
         }

         return null;
      }

      /// <summary>
      /// Gets the table title from the strDataPath
      /// </summary>
      /// <param name="strDataPath"></param>
      /// <returns></returns>
      public virtual string GetTableTitle(string strDataPath)
      {
         try
         {
            // Can return null if the strDataPath has no DataSelection element, or the method could
            // blow up if there is no TableTitle attribute; Regardless it boils down to returning null
            // in that case.
            XElement dataSelection = XDocument.Parse(strDataPath).XPathSelectElement("/DataSelection");
            if (dataSelection != null)
            {
               // After a null title is set, the attribute is gone and the lookup throws into the
               // catch, so null comes back.
               return (dataSelection.Attribute("TableTitle").Value);
            }
         }
         catch
         {
            // Any exception returns null.
         }

         return null;
      }

      /// <summary>
      /// <para>Determines whether a table has children entities associated with it. This information
      /// can be used to prompt a user to decide whether child details should be expanded when generating a
      /// document.</para>
      /// <para>
      /// A user will be prompted if their new request for table data cannot be completed against the last
      /// table that was requested, and yet the user has just picked an instance of the last table data request
      /// as the context for the table data request.
      /// For instance, if a user selected ORDERS table and picked data for TEMPLOTS paramters, their would be no
      /// way to match the selected ORDERS row to and TEMPLOTS rows, since its common for there to be more than
      /// one TEMPLOTS rows having the same orderid. Because of this the user is prompted if they want to choose
      /// the specific ORDERS row and generate a list of TEMPLOTS rows, or whether they want to generate
      /// the TEMPLOTS portion of the table for all rows of ORDERS.
      /// Because they may want to generate a list of related data from ORDERS and then use that selection
      /// of ORDERS rows as criteria to a child table, no prompt is needed in this case.
      /// For example it may be desired to generate a list of ORDERS associated at Entity A, and then
      /// for each (selected) order, generate a list of TEMPLOTS
      /// Because the row scope for ORDERS is needed to determine the row scope of TEMPLOTS, but not
      /// and not vis-versa, when generating tables one must always consider the final portion of the requested
      /// parameter to be the row scope, while all portions of the dataselection are used to make
      /// matching decision in relation to an entity. This can be called the query rowscope aspect of entity
      /// matching.
      /// </para>
      /// </summary>
      /// <param name="bIncludeOneToManyRelationships">provided in case implementation is going to distinguish between one-to-many and one-to-one</param>
      /// <param name="bIncludeLogicalTableRelationships">Top level caller should generally pass true</param>
      /// <param name="strDataPath">The data path to the current entity</param>
      /// <returns></returns>
      public virtual bool DoesTableHaveChildRelationships(bool bIncludeOneToManyRelationships, bool bIncludeLogicalTableRelationships, string strDataPath)
      {
         // The default reports no child relationships, so callers never prompt the user unless an
         // implementation overrides this.
         return false;
      }

      /// <summary>
      /// <para>Applies context information values appropriately to all elements in the dictionary which
      /// have non-null values for ExistingDataSelection</para>
      /// </summary>
      /// <param name="dictionary"></param>
      public virtual void ResolveDataPaths(Dictionary<string, string> dictionary)
      {
         // unless overriden in less smart  implementations this is a do nothing method
      }

      /// <summary>
      /// <para>Ensures that the file exists on a shared or network location</para>
      /// </summary>
      /// <param name="location">Full path to the file</param>
      /// <returns>Tuple with bool result and string message</returns>
      public virtual Tuple<bool, string> VerifyAttachmentLocation(string location)
      {
         // A path is accepted if it is already UNC or maps to a UNC share; otherwise the result
         // carries a message for the user.
         bool result = true;
         string message = string.Empty;

         // .net 4.6.2 always returns false for IsPathRooted if the path is UNC
         if (!PathUtils.IsPathUNC(location)
            && !PathUtils.IsPathUNC(GetUNCForFilePath(location)))
         {
            result = false;
            message = Resources.FILE_NOT_IN_SHARED_LOCATION;
         }

         return Tuple.Create(result, message);
      }

      /// <summary>
      /// <para>Takes a path and tries to get the UNC path if the path exists and is shared.</para>
      /// <para>If the file is shared and the path is not valid, then this method just returns the
      /// original path.</para>
      /// </summary>
      /// <param name="fullFilePath"></param>
      /// <returns></returns>
      private static string GetUNCForFilePath(string fullFilePath)
      {
         // Starts with the input path, so any failure in the lookup hands back the original path
         // unchanged.
         string fileLocation = fullFilePath;
         try
         {
            fileLocation = PathUtils.GetUNCPathForFilePath(fullFilePath);
         }
         catch (Exception)
         {
         }
         return fileLocation;
      }

      #endregion

   }
}
