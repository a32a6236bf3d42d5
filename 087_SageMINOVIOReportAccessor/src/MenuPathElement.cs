/*
 * Pairs a report's menu item and category names with the application they belong to, and writes
 * them as a MenuPath element holding an Application child. The application is always stored as a
 * copy made in the property setter. A caller can therefore change the ApplicationElement it passed
 * in without affecting this object.
 */
using System.Xml.Linq;

namespace Sage.MINOVIO.ReportAccessor {
    public class MenuPathElement {
        #region Properties
        private string _reportMenuItemName = string.Empty;

        public string ReportMenuItemName
        {
            get { return _reportMenuItemName; }
            set { _reportMenuItemName = value; }
        }

        private string _reportCategoryName = string.Empty;

        public string ReportCategoryName
        {
            get { return _reportCategoryName; }
            set { _reportCategoryName = value; }
        }

        private ApplicationElement _appElement = new ApplicationElement();

        public ApplicationElement ApplicationElement
        {
            get { return _appElement; }
            // A null value throws NullReferenceException here, so every constructor except the
            // parameterless one needs a non-null application.
            set { _appElement = new ApplicationElement(value.ApplicationName, value.ApplicationAbbreviation); }
        }
        #endregion

        #region Constructors
        public MenuPathElement(string menuItem, string menuCategory, ApplicationElement appElement)
        {
            ReportMenuItemName = menuItem;
            ReportCategoryName = menuCategory;
            ApplicationElement = appElement;
        }

        /// <summary>
        /// Builds the ApplicationElement inline, and the property setter then copies it once more.
        /// </summary>
        public MenuPathElement(string menuItem, string menuCategory, string appName, string appAbbr) : this(menuItem, menuCategory, new ApplicationElement(appName, appAbbr))
        {
        }

        public MenuPathElement(MenuPathElement menuPathElement) : this(menuPathElement.ReportMenuItemName,
            menuPathElement.ReportCategoryName,
            menuPathElement.ApplicationElement)
        {
        }

        /// <summary>
        /// Keeps the empty ApplicationElement from the field initializer, so ToXML still works on a
        /// default instance and writes an Application child with empty attributes.
        /// </summary>
        public MenuPathElement()
        {
        }
        #endregion

        #region Functions
        public XElement ToXML() 
        {
            return new XElement("MenuPath", 
                new XAttribute("ReportMenuItemName", ReportMenuItemName), 
                new XAttribute("ReportCategoryName", ReportCategoryName), 
                new XElement(this.ApplicationElement.ToXML()));
        }

        public override string ToString()
        {
            return this.ToXML().ToString();
        }
        #endregion
    }
}
