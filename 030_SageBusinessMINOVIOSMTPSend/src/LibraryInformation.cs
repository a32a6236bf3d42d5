using System.IO;
using System.Xml;

namespace Sage.Business.MINOVIO.SMTPSend
{
    /// <summary>
    /// Class to get the xml string block of the elements needed to write messages to the Log Database
    /// </summary>
    public class LibraryInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LibraryInformation"/> class.
        /// </summary>
        private LibraryInformation()
        {
        }

        #region Methods

        /// <summary>
        /// Get the library information for this library.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <param name="companyName">The used company name.</param>
        /// <param name="refreshCache">Whether to refresh the cache.</param>
        /// <returns></returns>
        public static string GetLibraryInformation(string userName, string password, string companyName, string refreshCache)
        {
            // The three elements are written with no enclosing root, so the result is an XML
            // fragment meant to be prefixed to other log elements, not a standalone document.
            StringWriter sw = new StringWriter();
            XmlTextWriter xr = new XmlTextWriter(sw);

            xr.WriteStartElement("LibraryLicense");
            xr.WriteAttributeString("Name", "LogTarget");
            xr.WriteAttributeString("ID", "8826C49B-20E0-44f9-A797-0BE8C4226E1F");
            xr.WriteEndElement();

            // Empty user name and password are still written as attributes, so the element always
            // carries UID, Password and RefreshCache.
            xr.WriteStartElement("Security");
            xr.WriteAttributeString("UID", userName);
            xr.WriteAttributeString("Password", password);
            xr.WriteAttributeString("RefreshCache", refreshCache);
            xr.WriteEndElement();

            xr.WriteStartElement("DataConnection");
            // The company name goes into the URL attribute; Logger passes "QLM" here.
            xr.WriteAttributeString("URL", companyName);
            xr.WriteEndElement();

            // Flush and close before reading the StringWriter, or buffered output may be missing
            // from the returned string.
            xr.Flush();
            xr.Close();

            return sw.ToString();
        }

        #endregion
    }
}
