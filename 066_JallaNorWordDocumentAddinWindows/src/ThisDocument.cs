using System;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Interop.Word;

namespace JallaNor.WordDocumentAddin
{
    /// <summary>
    /// The Word document customisation. Each inserted control is tagged with a key, and the key's data path is kept
    /// in the DataDictionary that DocumentHelper.EmbedDataInDocument reads back to fill the controls.
    /// </summary>
    public partial class ThisDocument
    {
        public ThisDocument(Document document)
        {
            InnerObject = document;
            DataDictionary = new XElement("DataDictionary").ToString();
        }

        /// <summary>Gets the Word document.</summary>
        public Document InnerObject { get; private set; }

        /// <summary>Gets or sets the cached DataDictionary XML: Entry elements, Key attribute, data path as text.</summary>
        public string DataDictionary { get; set; }

        /// <summary>Inserts a rich-text content control at the selection, showing strText, bound to strDataPath.</summary>
        public void AddRichTextBoxAtSelection(string strDataPath, string strText)
        {
            ContentControl control = InnerObject.ContentControls.Add(WdContentControlType.wdContentControlRichText, InnerObject.Application.Selection.Range);
            control.Tag = AddDataDictionaryEntry(strDataPath);
            control.Range.Text = strText;
        }

        /// <summary>
        /// Inserts a rich-text content control holding a one-row table at the selection, bound to strDataPath; the
        /// row is the template that DocumentHelper clones for each data row.
        /// </summary>
        public void AddTableAtSelection(string strDataPath)
        {
            ContentControl control = InnerObject.ContentControls.Add(WdContentControlType.wdContentControlRichText, InnerObject.Application.Selection.Range);
            control.Tag = AddDataDictionaryEntry(strDataPath);
            InnerObject.Tables.Add(control.Range, 1, 1);
        }

        private string AddDataDictionaryEntry(string strDataPath)
        {
            string strKey = Guid.NewGuid().ToString();
            XElement dictionary = XElement.Parse(DataDictionary);
            dictionary.Add(new XElement("Entry", new XAttribute("Key", strKey), strDataPath));
            DataDictionary = dictionary.ToString();
            return strKey;
        }
    }
}
