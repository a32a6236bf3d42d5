/*
 * Reads and rewrites Word packages on disk for a document-level add-in. It points a document's
 * deployment manifest at a configured shared directory, detaches the add-in, and reads or writes
 * named custom document properties. The manifest location is kept in the _AssemblyLocation
 * property: SetAbsoluteDeploymentManifestURL writes it, GetAbsoluteDeploymentManifestURL parses
 * it, and EnsureDocumentReferencesServerSharedDirectory compares its directory with the shared
 * directory before rewriting it. EmbedDataInDocument fills content controls by mapping each
 * control tag to a data ID through a DataDictionary stored in the custom XML parts, then asking
 * the data service for that ID's XML and replacing the control with text or table rows. Several
 * public methods catch and discard every exception, so their callers get no sign of failure.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.VariantTypes;
using DocumentFormat.OpenXml.Wordprocessing;
using Microsoft.VisualStudio.Tools.Applications;
using JallaNor.WordDocumentAddinSupport.Extensions;
using JallaNor.WordDocumentAddinSupport.Interfaces;
using JallaNor.WordDocumentAddinSupport.Services.ServerDocumentService;
using JallaNor.WordIntegration.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace JallaNor.WordDocumentAddinSupport.WordDocuments
{
    // Properties here is the document's custom properties, not this assembly's Properties namespace.
    using Properties = DocumentFormat.OpenXml.CustomProperties.Properties;
    /// <summary>
    /// Holds no state between calls except the w namespace field. Each public method that takes a
    /// file name opens the package itself and disposes it before returning.
    /// </summary>
    public static class DocumentHelper
    {
        /// <summary>
        /// This is the GUID for the Solution. It must match the GUID value in the solution "Assembly.cs" file.
        /// </summary>
        public static string SolutionGUID
        {
            get
            {
                // This GUID becomes the second '|' segment of the manifest value written by
                // SetAbsoluteDeploymentManifestURL.
                return "00db6c74-a88f-46b5-8a3b-98214a0b8573";
            }
        }

        /// <summary>
        /// Turns backslashes into forward slashes and %20 escapes into spaces so that paths written
        /// in different styles compare equal as strings; null or empty input is returned unchanged.
        /// For example, C:\Apps\My%20Addin becomes C:/Apps/My Addin.
        /// </summary>
        private static string NormalizePath(string strPath)
        {
            if (!string.IsNullOrEmpty(strPath))
            {
                strPath = strPath.Replace("\\", "/");
                strPath = strPath.Replace("%20", " ");
            }
            return strPath;
        }

        /// <summary>
        /// Ensures the document is referencing the correct server shared directory for updates.
        /// </summary>
        /// <param name="paths">The paths.</param>
        /// <param name="strDocumentFilename">The document filename.</param>
        public static void EnsureDocumentReferencesServerSharedDirectory(IWordIntegrationPaths paths, string strDocumentFilename)
        {
            // The configured directory is normalized the same way as the stored manifest directory
            // so the two can be compared as strings; an empty setting skips the whole check.
            string strServerSharedDirectory = NormalizePath(paths.ServerSharedDirectory);

            if (!string.IsNullOrEmpty(strServerSharedDirectory))
            {
                try
                {
                    // The stored manifest path is read through a separate open and close of the
                    // package, which finishes before ServerDocument opens the same file.
                    string strAbsoluteDeploymentManifestURL = NormalizePath(GetAbsoluteDeploymentManifestURL(strDocumentFilename));

                    // Open the document activating the AddIn
                    using (ServerDocument serverDoc = new ServerDocument(strDocumentFilename))
                    {
                        // Path.GetDirectoryName can return backslash separators, so its result is
                        // normalized again before comparing. For example, a stored
                        // C:/Apps/Addin.vsto gives C:/Apps; if the shared directory is
                        // //srv/addins, the URL becomes that directory joined with Addin.vsto.
                        // When the directories already match, nothing is written.
                        if (NormalizePath(Path.GetDirectoryName(strAbsoluteDeploymentManifestURL)) != strServerSharedDirectory)
                        {
                            string strFilename = Path.GetFileName(strAbsoluteDeploymentManifestURL);
                            Uri serverSharedURI = new Uri(Path.Combine(strServerSharedDirectory, strFilename));
                            // Only the directory changes; the manifest file name taken from the
                            // stored URL is kept.
                            serverDoc.DeploymentManifestUrl = serverSharedURI;

                            // Without Save, the new manifest URL is lost when serverDoc is
                            // disposed.
                            serverDoc.Save();
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opens the document template.
        /// </summary>
        /// <param name="wordProcessService">The word process service.</param>
        /// <param name="strDocumentFilename">The document filename.</param>
        /// <param name="strContextInformation">The context information.</param>
        public static void OpenTemplateDocument(IWordIntegrationPaths paths, IWordProcessService wordProcessService, string strDocumentFilename, string strContextInformation)
        {
            try
            {
                // The manifest is redirected before the service is asked to start the template, so
                // the file already points at the shared directory by then. A failure in either
                // step is discarded.
                DocumentHelper.EnsureDocumentReferencesServerSharedDirectory(paths, strDocumentFilename);

                wordProcessService.StartTemplate(strDocumentFilename, strContextInformation);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the document.
        /// </summary>
        /// <param name="wordProcessService">The word process service.</param>
        /// <param name="strDocumentFilename">The document filename.</param>
        public static void OpenDocument(IWordProcessService wordProcessService, string strDocumentFilename)
        {
            try
            {
                // Any exception from the service is discarded, so the caller cannot tell whether
                // the document was started.
                wordProcessService.StartDocument(strDocumentFilename);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes the actions pane references.
        /// </summary>
        /// <param name="strDocumentFilename">The document filename.</param>
        public static void RemoveActionsPaneReferences(string strDocumentFilename)
        {
            if (!string.IsNullOrEmpty(strDocumentFilename))
            {
                // Opens the package for writing. This method has no catch, so a missing file or a
                // document without a settings part throws to the caller.
                using (WordprocessingDocument wordProcessingDocument = WordprocessingDocument.Open(strDocumentFilename, true))
                {
                    XDocument xdoc;
                    using (Stream stream = wordProcessingDocument.MainDocumentPart.DocumentSettingsPart.GetStream())
                    {
                        using (XmlReader reader = XmlReader.Create(stream))
                        {
                            xdoc = XDocument.Load(reader);
                        }
                    }

                    // ToList takes a snapshot of the matches so elements can be removed while
                    // iterating. Each w:attachedSchema whose w:val contains ActionsPane
                    // (case-sensitive) is dropped.
                    foreach (XElement element in xdoc.Descendants(w + "attachedSchema").ToList())
                    {
                        if (element.Attribute(w + "val").Value.Contains("ActionsPane"))
                        {
                            element.Remove();
                        }
                    }

                    // FileMode.Create truncates the part before writing, so none of the longer
                    // original XML is left behind the shorter result.
                    using (Stream stream = wordProcessingDocument.MainDocumentPart.DocumentSettingsPart.GetStream(FileMode.Create, FileAccess.Write))
                    {
                        using (XmlWriter writer = XmlWriter.Create(stream))
                        {
                            xdoc.Save(writer);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disassociates the add in.
        /// </summary>
        /// <param name="serverDocumentService">The server document service.</param>
        /// <param name="strDocumentFilename">The document filename.</param>
        public static void DisassociateAddIn(IServerDocumentService serverDocumentService, string strDocumentFilename)
        {
            // The three steps run in order, and each opens the file on its own. An exception in
            // one step skips the remaining steps and is then discarded.
            try
            {
                // Remove the document's customization
                serverDocumentService.RemoveCustomization(strDocumentFilename);

                // Remove custom document properties created by the 'host application'
                DocumentHelper.RemoveCustomProperty(strDocumentFilename, ServerDocumentService.DocumentTypePropertyName);
                DocumentHelper.RemoveCustomProperty(strDocumentFilename, ServerDocumentService.SolutionIDPropertyName);

                // Remove references that might be in the document relating to the actions pane...
                DocumentHelper.RemoveActionsPaneReferences(strDocumentFilename);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the custom property value.
        /// </summary>
        /// <param name="strDocumentFilename">The document filename.</param>
        /// <param name="strCustomPropertyName">Name of the custom property.</param>
        /// <param name="strValue">The value.</param>
        /// <returns></returns>
        public static bool SetCustomPropertyValue(string strDocumentFilename, string strCustomPropertyName, string strValue)
        {
            bool bSetPropertyValue = false;

            // The new property is built as a string (VTLPWSTR) value before the file is opened;
            // its PropertyId is assigned after it is appended.
            CustomDocumentProperty customProperty = new CustomDocumentProperty();
            customProperty.VTLPWSTR = new VTLPWSTR(strValue);
            customProperty.FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";
            customProperty.Name = strCustomPropertyName;

            using (WordprocessingDocument document = WordprocessingDocument.Open(strDocumentFilename, true))
            {
                CustomFilePropertiesPart customFilePropertiesPart = document.CustomFilePropertiesPart;

                if (customFilePropertiesPart == null)
                {
                    // A document with no custom properties gets a new part with an empty
                    // Properties root, so the code below always has a list to append to.
                    customFilePropertiesPart = document.AddCustomFilePropertiesPart();
                    customFilePropertiesPart.Properties = new Properties();
                }

                Properties properties = customFilePropertiesPart.Properties;
                if (properties != null)
                {
                    // The cast treats every child as a CustomDocumentProperty. Only the first
                    // child with exactly this name (case-sensitive) is found and removed, so
                    // setting an existing name replaces it instead of adding a second copy.
                    OpenXmlElement property = (from p in (OpenXmlElement)properties
                                               where ((CustomDocumentProperty)p).Name.Value == strCustomPropertyName
                                               select p).FirstOrDefault();

                    if (property != null)
                    {
                        property.Remove();
                    }

                    // The new property always goes to the end of the list.
                    properties.AppendChild(customProperty);

                    // Ids are renumbered from 2 in document order after every change. This closes
                    // the gap left by a removed property and gives the new one an id. For example,
                    // A, C, B with C replaced becomes A, B, C with ids 2, 3 and 4.
                    int count = 2;
                    foreach (CustomDocumentProperty item in properties)
                    {
                        item.PropertyId = count++;
                    }

                    // Writes the edited property list back to its part.
                    properties.Save();
                }
            }

            return bSetPropertyValue;
        }

        /// <summary>
        /// Gets the custom property value.
        /// </summary>
        /// <param name="strDocumentFilename">The document filename.</param>
        /// <param name="strCustomPropertyName">Name of the custom property.</param>
        /// <returns></returns>
        public static string GetCustomPropertyValue(string strDocumentFilename, string strCustomPropertyName)
        {
            string strValue = string.Empty;

            // Opens the file read-only. Returns the empty string when the part, its root, or a
            // property with exactly this name is missing.
            using (WordprocessingDocument document = WordprocessingDocument.Open(strDocumentFilename, false))
            {
                CustomFilePropertiesPart customFilePropertiesPart = document.CustomFilePropertiesPart;

                if (customFilePropertiesPart != null)
                {
                    Properties properties = customFilePropertiesPart.Properties;
                    if (properties != null)
                    {
                        OpenXmlElement property = (from p in (OpenXmlElement)properties
                                                   where ((CustomDocumentProperty)p).Name.Value == strCustomPropertyName
                                                   select p).FirstOrDefault();

                        if (property != null)
                        {
                            // InnerText joins the text of the property's value element, so a
                            // string property gives back its text as stored.
                            strValue = property.InnerText;
                        }
                    }
                }
            }

            return strValue;
        }

        /// <summary>
        /// Removes the custom property.
        /// </summary>
        /// <param name="strDocumentFilename">The document filename.</param>
        /// <param name="strCustomPropertyName">Name of the custom property.</param>
        public static void RemoveCustomProperty(string strDocumentFilename, string strCustomPropertyName)
        {
            // Opens the file for writing. Only the first property with exactly this name is
            // removed.
            using (WordprocessingDocument document = WordprocessingDocument.Open(strDocumentFilename, true))
            {
                CustomFilePropertiesPart customFilePropertiesPart = document.CustomFilePropertiesPart;

                if (customFilePropertiesPart != null)
                {
                    Properties properties = customFilePropertiesPart.Properties;
                    if (properties != null)
                    {
                        OpenXmlElement property = (from p in (OpenXmlElement)properties
                                                   where ((CustomDocumentProperty)p).Name.Value == strCustomPropertyName
                                                   select p).FirstOrDefault();

                        if (property != null)
                        {
                            property.Remove();

                            // The part is saved only when something was removed; a name that is
                            // not found leaves the part untouched.
                            properties.Save();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Name of the custom property that stores the manifest location.
        /// SetAbsoluteDeploymentManifestURL writes it and GetAbsoluteDeploymentManifestURL reads
        /// it.
        /// </summary>
        private static string AssemblyLocationPropertyName
        {
            get
            {
                return "_AssemblyLocation";
            }
        }

        /// <summary>
        /// Sets the absolute deployment manifest URL.
        /// </summary>
        /// <param name="strDocumentFilename">The document filename.</param>
        /// <param name="strURL">The URL.</param>
        /// <param name="bUseVSTOLocal">if set to <c>true</c> [b use VSTO local].</param>
        public static void SetAbsoluteDeploymentManifestURL(string strDocumentFilename, string strURL, bool bUseVSTOLocal)
        {
            strURL = strURL.Replace('\\', '/').TrimStart('/');

            const string c_strFilePrefix = "file:///";

            try
            {
                string strManifestURL =
                    String.Format("{0}{1}|{2}{3}", c_strFilePrefix, strURL, SolutionGUID, (bUseVSTOLocal ? "|vstolocal" : ""));

                SetCustomPropertyValue(strDocumentFilename, DocumentHelper.AssemblyLocationPropertyName, strManifestURL);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the absolute deployment manifest URL.
        /// </summary>
        /// <param name="strDocumentFilename">The document filename.</param>
        /// <returns></returns>
        public static string GetAbsoluteDeploymentManifestURL(string strDocumentFilename)
        {
            string strURL = "";

            try
            {
                // A missing property comes back as the empty string and passes through the steps
                // below unchanged; a failure while reading also leaves the result empty.
                strURL = GetCustomPropertyValue(strDocumentFilename, DocumentHelper.AssemblyLocationPropertyName);

                if (strURL.ToLower().StartsWith("file:///"))
                {
                    strURL = strURL.Substring("file:///".Length);
                }
                else if (strURL.ToLower().StartsWith("file:"))
                {
                    strURL = strURL.Substring("file:".Length);
                }

                int iTerminator = strURL.IndexOf('|');
                if (iTerminator >= 0)
                {
                    strURL = strURL.Substring(0, iTerminator);
                }
            }
            catch
            {
            }

            return strURL;
        }

        /// <summary>
        /// Replaces a content control with copies of its content. Each child of elementContent is
        /// deep-cloned and inserted before the control in its original order, and then the control
        /// itself is removed. Only the very first Text across all clones gets strText; every later
        /// Text is emptied, so the formatting stays but only one value shows. For example, runs
        /// 'First' and 'Name' with the text Smith become 'Smith' and ''. When the content or the
        /// text is null, the control is removed with nothing put in its place.
        /// </summary>
        private static void ReplaceSDTControlWithText(OpenXmlElement elementParent, OpenXmlElement elementContent, string strText)
        {
            if (elementParent != null)
            {
                if ((elementContent != null) && (strText != null))
                {
                    bool bIsFirst = true;

                    // Add any items replacing the control...
                    foreach (OpenXmlElement element in elementContent.ChildElements.ToList())
                    {
                        OpenXmlElement clonedElement = element.CloneNode(true);

                        // Set the text items in the cloned element...
                        foreach (Text textElement in clonedElement.Descendants<Text>())
                        {
                            textElement.Text = (bIsFirst ? strText : "");

                            bIsFirst = false;
                        }

                        elementParent.InsertBeforeSelf(clonedElement);
                    }
                }

                // Remove the SDT element...
                elementParent.Remove();
            }
        }


        /// <summary>
        /// Takes the first Field under /Data/Rows/Row as the text and replaces the control tagged
        /// strKey. It tries a run-level control first, then a block-level one, then a table-cell
        /// one. Each lookup uses Single, so no match or more than one match throws and the search
        /// moves to the next kind; if all three fail, the document is unchanged. Malformed data XML
        /// throws to the caller, because it is parsed outside the try.
        /// </summary>
        private static void SetSimpleContentControlText(WordprocessingDocument document, string strKey, string strDataXML)
        {
            MainDocumentPart mainPart = document.MainDocumentPart;

            XDocument dataXmlDoc = XDocument.Parse(strDataXML);
            XElement data = dataXmlDoc.XPathSelectElement("/Data/Rows/Row/Field");

            // A missing Field gives null text, which removes the control without any replacement.
            string strText = data == null ? null : data.Value;

            try
            {
                // Tags are compared exactly. A control with no properties or no tag gives null
                // through the ?. chain and never matches.
                SdtRun sdtRun = mainPart.Document.Body.Descendants<SdtRun>().Where((SdtRun s) => { return (string)s.SdtProperties?.GetFirstChild<Tag>()?.Val == strKey; }).Single();
                // FirstOrDefault returns the outermost content element, since descendants come in
                // document order; if there is none, the control is simply deleted.
                SdtContentRun content = sdtRun.Descendants<SdtContentRun>().FirstOrDefault();

                ReplaceSDTControlWithText(sdtRun, content, strText);
            }
            catch
            {
                // Not a Run (text) control...
                // Look for block (paragraph) control...
                try
                {
                    SdtBlock sdtBlock = mainPart.Document.Body.Descendants<SdtBlock>().Where((SdtBlock s) => { return (string)s.SdtProperties?.GetFirstChild<Tag>()?.Val == strKey; }).Single();
                    SdtContentBlock content = sdtBlock.Descendants<SdtContentBlock>().FirstOrDefault();

                    ReplaceSDTControlWithText(sdtBlock, content, strText);
                }
                catch
                {
                    // Not a block (paragraph) control...
                    // Look for cell (table cell) control...
                    try
                    {
                        SdtCell sdtCell = mainPart.Document.Body.Descendants<SdtCell>().Where((SdtCell s) => { return (string)s.SdtProperties?.GetFirstChild<Tag>()?.Val == strKey; }).Single();
                        SdtContentCell content = sdtCell.Descendants<SdtContentCell>().FirstOrDefault();

                        ReplaceSDTControlWithText(sdtCell, content, strText);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Builds a single-run paragraph holding strText, right-justified when requested.
        /// </summary>
        private static Paragraph CreateParagraph(string strText, bool bIsTextRightJustified)
        {
            Paragraph paragraph = new Paragraph();

            if (bIsTextRightJustified)
            {
                Justification justification = new Justification() { Val = JustificationValues.Right };
                ParagraphProperties paragraphProperties = new ParagraphProperties();
                paragraphProperties.Append(justification);
                // Paragraph properties are appended before the run, because WordprocessingML
                // expects pPr to be the first child of a paragraph.
                paragraph.Append(paragraphProperties);
            }
            paragraph.Append(new Run(new Text(strText)));

            return paragraph;
        }


        /// <summary>
        /// Fills a table from data XML shaped as Data/Columns/Column and Data/Rows/Row/Field.
        /// Headings come from each Column's HeadingText when requested, and each data Row becomes
        /// one table row, with each Field going to the cell at the same position. Any exception,
        /// including not finding the table, ends the method silently, and edits already made stay
        /// in the document.
        /// </summary>
        private static void SetTableContentControlText(WordprocessingDocument document, string strKey, string strDataXML, bool bShowColumnHeadingText)
        {
            try
            {
                MainDocumentPart mainPart = document.MainDocumentPart;
                Table table = null;

                // The first lookup needs exactly one block control with this tag and exactly one
                // table inside it. Otherwise Single throws, and the search falls back to a table
                // whose first row-level control carries the tag, which must also be unique.
                try
                {
                    // First, try to find a block (paragraph) control containing a table...
                    table = mainPart.Document.Body.Descendants<SdtBlock>().Where((SdtBlock s) => { return (string)s.SdtProperties?.GetFirstChild<Tag>()?.Val == strKey; }).Single().Descendants<Table>().Single();
                }
                catch
                {
                    // Failing that, try to find a table containing row (table row) controls..
                    table = mainPart.Document.Body.Descendants<Table>().Where((Table t) =>
                    {
                        // Only the first SdtRow of each table is checked for the tag.
                        SdtRow sdtRow = t.Descendants<SdtRow>().FirstOrDefault();
                        return (sdtRow != null) && (string)sdtRow.SdtProperties?.GetFirstChild<Tag>()?.Val == strKey;
                    }).Single();
                }

                XDocument dataXmlDoc = XDocument.Parse(strDataXML);

                // Columns is a list so it can be indexed by position; each Field takes its
                // alignment from the Column at the same index.
                List<XElement> columns = dataXmlDoc.XPathSelectElements("/Data/Columns/Column").ToList();
                IEnumerable<XElement> rows = dataXmlDoc.XPathSelectElements("/Data/Rows/Row");

                // firstTableRow holds the last direct TableRow child of the table; in the else
                // branch it is the template cloned for every data row. It is null when every row
                // is wrapped in a row-level control.
                TableRow firstTableRow = table.Elements<TableRow>().LastOrDefault();
                if (firstTableRow == null)
                {
                    // No standard tables rows defined...
                    // Find a row with cell (table cell) controls defined...
                    SdtRow sdtRow = table.Descendants<SdtRow>().FirstOrDefault();
                    // Row-control layout: the first SdtRow becomes the heading row, or is removed
                    // when headings are hidden. Data rows are built new from plain cells, so they
                    // do not copy any cell formatting from the table.
                    if (sdtRow != null)
                    {
                        if (bShowColumnHeadingText)
                        {
                            int columnNo = 0;
                            foreach (XElement column in columns)
                            {
                                // Heading i goes into the i-th TableCell of the row, replacing the
                                // cell's last child, which holds the placeholder content.
                                // ElementAt throws when there are more Column elements than cells.
                                TableCell tableCell = sdtRow.Descendants<TableCell>().ElementAt(columnNo);
                                OpenXmlElement sdtContent = tableCell.LastChild;

                                //Boolean value to set if the box should be right aligned 
                                bool bRightAlignText = column.GetAttributeBooleanValue("IsTextRightJustified");
                                // Every Column must carry a HeadingText attribute; a missing one
                                // throws.
                                Paragraph paragraph = CreateParagraph(column.Attribute("HeadingText").Value, bRightAlignText);
                                tableCell.ReplaceChild(paragraph, sdtContent);

                                columnNo++;
                            }
                        }
                        else
                        {
                            sdtRow.Remove();
                        }

                        if (rows != null)
                        {
                            foreach (XElement row in rows)
                            {
                                // Each new row gets one cell per Field, in order, and is appended
                                // after all existing rows.
                                TableRow tableRow = new TableRow();
                                int columnNo = 0;
                                foreach (XElement field in row.Elements("Field"))
                                {
                                    //Boolean value to set if the box should be right aligned 
                                    bool bRightAlignText = columns[columnNo].GetAttributeBooleanValue("IsTextRightJustified");

                                    Paragraph paragraph = CreateParagraph(field.Value, bRightAlignText);
                                    TableCell tableCell = new TableCell(paragraph);
                                    tableRow.Append(tableCell);
                                    columnNo++;
                                }
                                table.Append(tableRow);
                            }
                        }
                    }
                }
                else
                {
                    // Standard table rows defined...
                    // Update the first table row entries...
                    TableRow dataTableRow = table.Elements<TableRow>().FirstOrDefault();
                    // Standard layout: the first direct row is the heading row. It is filled with
                    // headings, or removed when headings are hidden.
                    if (dataTableRow != null)
                    {
                        if (bShowColumnHeadingText)
                        {
                            int columnNo = 0;
                            foreach (XElement column in columns)
                            {
                                TableCell tableCell = dataTableRow.Descendants<TableCell>().ElementAt(columnNo);
                                OpenXmlElement sdtContent = tableCell.LastChild;

                                //Boolean value to set if the box should be right aligned 
                                bool bRightAlignText = column.GetAttributeBooleanValue("IsTextRightJustified");
                                Paragraph paragraph = CreateParagraph(column.Attribute("HeadingText").Value, bRightAlignText);
                                tableCell.ReplaceChild(paragraph, sdtContent);

                                columnNo++;
                            }
                        }
                        else
                        {
                            dataTableRow.Remove();
                        }
                    }

                    // Generate row entries based on 'generic' row...
                    if (rows != null)
                    {
                        foreach (XElement row in rows)
                        {
                            // Each data row is a deep clone of the template, so it keeps the
                            // template's cell properties; clones are appended in data order after
                            // the template.
                            TableRow tableRow = (TableRow)firstTableRow.CloneNode(true);
                            int columnNo = 0;
                            foreach (XElement field in row.Elements("Field"))
                            {
                                // The Field value replaces the last child of the cell at the same
                                // position, which holds the placeholder content in the template.
                                TableCell tableCell = tableRow.Descendants<TableCell>().ElementAt(columnNo);
                                OpenXmlElement sdtContent = tableCell.LastChild;

                                //Boolean value to set if the box should be right aligned 
                                bool bRightAlignText = columns[columnNo].GetAttributeBooleanValue("IsTextRightJustified");

                                Paragraph paragraph = CreateParagraph(field.Value, bRightAlignText);
                                tableCell.ReplaceChild(paragraph, sdtContent);

                                columnNo++;
                            }
                            table.AppendChild(tableRow);
                        }
                    }

                    // The template is removed only after every clone has been made from it. For
                    // example, a heading row, a template row and three data Rows end up as the
                    // heading row followed by three filled rows.
                    table.RemoveChild(firstTableRow);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the data dictionary.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns></returns>
        private static Dictionary<string, string> GetDataDictionary(WordprocessingDocument document)
        {
            // Searches the custom XML parts for an element named string (with no namespace) whose
            // text is itself XML with a DataDictionary root, and copies each Entry's Key attribute
            // and text into the result. For example, <DataDictionary><Entry
            // Key="Total">A1</Entry></DataDictionary> maps Total to A1. A repeated Key keeps the
            // later value, and text that does not parse as XML is skipped by the catch. When no
            // DataDictionary is found, the result is empty.
            Dictionary<string, string> result = new Dictionary<string, string>();

            bool bFound = false;
            foreach (CustomXmlPart part in document.MainDocumentPart.CustomXmlParts)
            {
                XDocument xdoc;
                using (Stream stream = part.GetStream())
                {
                    using (XmlReader reader = XmlReader.Create(stream))
                    {
                        xdoc = XDocument.Load(reader);
                    }
                }

                foreach (XElement element in xdoc.Descendants(XName.Get("string")))
                {
                    try
                    {
                        XDocument xdocEntry = System.Xml.Linq.XDocument.Parse(element.Value);
                        if (xdocEntry.Root.Name == XName.Get("DataDictionary"))
                        {
                            bFound = true;

                            foreach (XElement entry in xdocEntry.Root.Elements(XName.Get("Entry")))
                            {
                                result[entry.Attribute(XName.Get("Key")).Value] = entry.Value;
                            }

                            // This break leaves the element loop; bFound then stops the part loop,
                            // so only the first DataDictionary found is used.
                            break;
                        }
                    }
                    catch
                    {
                    }
                }

                if (bFound)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Embeds the data in document.
        /// </summary>
        /// <param name="strDocumentFilename">The document filename.</param>
        /// <param name="iWordPluginDataService">The i word plugin data service.</param>
        public static void EmbedDataInDocument(string strDocumentFilename, IWordPluginDataService iWordPluginDataService)
        {
            // A null or empty file name does nothing.
            if (!string.IsNullOrEmpty(strDocumentFilename))
            {
                using (WordprocessingDocument wordProcessingDocument = WordprocessingDocument.Open(strDocumentFilename, true))
                {
                    // The dictionary maps control tags to data IDs and is handed to the data
                    // service before any data is looked up.
                    Dictionary<string, string> dataDictionary = GetDataDictionary(wordProcessingDocument);
                    iWordPluginDataService.ResolveDataPaths(dataDictionary);

                    XDocument xdoc;
                    using (Stream stream = wordProcessingDocument.MainDocumentPart.GetStream())
                    {
                        using (XmlReader reader = XmlReader.Create(stream))
                        {
                            xdoc = XDocument.Load(reader);
                        }
                    }

                    // The sdt elements come from a separate parse of the main part and are listed
                    // up front. The replacements themselves are made through the SDK's Document
                    // object, looked up by tag.
                    foreach (XElement element in xdoc.Descendants(w + "sdt").ToList())
                    {
                        // An sdt without sdtPr, tag or val has no key and is skipped.
                        XElement sdtPr = element.Element(w + "sdtPr");
                        XElement tag = (sdtPr == null) ? null : sdtPr.Element(w + "tag");
                        XAttribute tagVal = (tag == null) ? null : tag.Attribute(w + "val");
                        if (tagVal == null)
                        {
                            continue;
                        }
                        string strKey = tagVal.Value;
                        // A tag that is not in the dictionary gets a generated one-field data XML,
                        // so the control is replaced with a message naming the key.
                        if (dataDictionary.ContainsKey(strKey))
                        {
                            string strDataID = dataDictionary[strKey];
                            bool? bIsTableData = iWordPluginDataService.GetIsTableData(strDataID);
                            // A null answer leaves the control as it is. True sends it to the
                            // table filler along with the heading flag; false sends it to the
                            // single-text path.
                            if (bIsTableData != null)
                            {
                                string strDataXML = iWordPluginDataService.GetTableData(strDataID);
                                if (bIsTableData == true)
                                {
                                    // A null heading flag counts as false.
                                    bool bShowColumnHeadingText = iWordPluginDataService.GetShowColumnHeadingText(strDataID) == true;
                                    SetTableContentControlText(wordProcessingDocument, strKey, strDataXML, bShowColumnHeadingText);
                                }
                                else
                                {
                                    SetSimpleContentControlText(wordProcessingDocument, strKey, strDataXML);
                                }
                            }
                        }
                        else
                        {
                            // Not found...
                            SetSimpleContentControlText(wordProcessingDocument, strKey, string.Format("<Data><Rows><Row><Field>Could not find data for key '{0}'.</Field></Row></Rows></Data>", strKey));
                        }
                    }

                    using (Stream stream = wordProcessingDocument.MainDocumentPart.GetStream(FileMode.Create, FileAccess.Write))
                    {
                        using (XmlWriter writer = XmlWriter.Create(stream))
                        {
                            xdoc.Save(writer);
                        }
                    }
                }
            }
        }

        #region "Namespace definitions"

        /// <summary>
        /// The WordprocessingML main namespace, used to build the w: names for the raw XDocument
        /// queries on the settings part and the main document part.
        /// </summary>
        private static XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        #endregion
    }
}
