/*
 * Holds an application's name and abbreviation and writes them as an Application element with one
 * attribute for each value. ToString returns the text of the same element that ToXML builds, and
 * the copy constructor copies both values through the main constructor.
 */
using System.Xml.Linq;

namespace Sage.MINOVIO.ReportAccessor
{
    public class ApplicationElement
    {
        #region Properties
        private string _appName = string.Empty;

        public string ApplicationName
        {
            get { return _appName; }
            set { _appName = value; }
        }

        private string _appAbbr = string.Empty;

        public string ApplicationAbbreviation
        {
            get { return _appAbbr; }
            set { _appAbbr = value; }
        }
        #endregion

        #region Constructors
        public ApplicationElement(string appName, string appAbbr)
        {
            ApplicationName = appName;
            ApplicationAbbreviation = appAbbr;
        }

        /// <summary>
        /// Copies both strings into a new instance. A null argument throws NullReferenceException
        /// before the chained constructor runs.
        /// </summary>
        public ApplicationElement(ApplicationElement appElement) : this(appElement.ApplicationName, appElement.ApplicationAbbreviation) { }

        public ApplicationElement() { }
        #endregion

        #region Functions

        public XElement ToXML()
        {
            return new XElement("Application",
                new XAttribute("ApplicationName", ApplicationName),
                new XAttribute("ApplicationAbbreviation", ApplicationAbbreviation));
        }

        public override string ToString()
        {
            return ToXML().ToString();
        }
        #endregion
    }
}
