using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Sage.Business.Reporting.Entities
{
    /// <summary>
    /// Business class representing the user xml for report criteria
    /// </summary>
    public class ReportFileSelectionInfo
    {
        #region Properties

        /// <summary>
        /// Gets Report Title
        /// </summary>
        public String ReportTitle { get; set;}

        /// <summary>
        /// Report file selection list.
        /// </summary>
        public List<ReportFileSelection> List { get; set; }
        
        /// <summary>
        /// ReportTableSelectionMode
        /// </summary>
        public ReportTableSelectionMode TableMode { get; set; }
        #endregion

        #region XML Related

        /// <summary>
        /// Cast collection to Xml file
        /// </summary>
        /// <returns></returns>
        public string ToXml()
        {
            using (StringWriter stringWriter = new StringWriter())
            {
                //  Serialize it
                XmlSerializer serializer = new XmlSerializer(this.GetType());
                // Every public read-write property is written, and TableMode is written by member
                // name, so renaming File or SQL breaks XML saved earlier.
                serializer.Serialize(stringWriter, this);

                // StringWriter reports UTF-16, so the XML declaration says utf-16 even if the
                // string is later saved in another encoding.
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Cast data from xml
        /// </summary>
        /// <param name="xmlText"></param>
        /// <returns></returns>
        public static ReportFileSelectionInfo FromXml(string xmlText)
        {
            using (StringReader stringReader = new StringReader(xmlText))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ReportFileSelectionInfo));
                // Malformed XML throws InvalidOperationException, and a null xmlText throws
                // ArgumentNullException from StringReader.
                return serializer.Deserialize(stringReader) as ReportFileSelectionInfo;
            }
        }

        #endregion
    }
}
