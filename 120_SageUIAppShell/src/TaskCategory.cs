using System;
using System.Xml;

namespace Sage.UI.AppShell 
{
 
    /// <summary>
    /// TaskCategory is an class that represents a category for tasks.  Tasks can be put
    /// into any number of TaskCategories allowing for users to organize their task 
    /// list in their own way.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TaskCategory
    {
        // A category may not be larger than 2000 characters in length
        public const int MAX_PATH_LENGTH = 2000;

        #region Variables
        private string _name = null;
        private string _path = null;
        /// <summary>
        /// A category built from XML without a Visible attribute stays hidden; the name-and-path
        /// constructor makes it visible.
        /// </summary>
        private bool   _visible = false;

        /// <summary>
        /// Read from the resources when each instance is created, so the values follow the UI
        /// culture in effect at that time.
        /// </summary>
        public readonly string Default = Strings.All;
        public readonly string Favorites  = Strings.MyFavorites;
        public readonly string Reports = Strings.Reports;
        public readonly string Inquiries = Strings.Inquiries;

        #endregion

        #region Properties

        public string Name 
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Null is accepted; only values longer than 2000 characters are refused.
        /// </summary>
        public string Path 
        {
            get
            {
                return _path;
            } 
            set
            {
                if (value != null && value.Length > MAX_PATH_LENGTH)
                {
                    throw new ArgumentOutOfRangeException("value", MAX_PATH_LENGTH, 
                        string.Format(Strings.InvalidPathStringMaximumLengthFormat, MAX_PATH_LENGTH));
                }
                _path = value;
            }
        }

        public bool Visible 
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the TaskCategory class from the given XML node.
        /// </summary>
        /// <param name="xmlCategory">
        /// The Xml node describing the category.
        /// </param>
        public TaskCategory(XmlNode xmlCategory)
        {
            // Call our private method which sets our fields from a Xml node.
            this.FromXml(xmlCategory);
        }

        /// <summary>
        /// Initializes a new instance of the TaskCategory class with a name and a path.
        /// </summary>
        /// <param name="name">
        /// Name of the category.  This is the name that will be displayed in the categories
        /// list in the System Explorer's Tasks.
        /// </param>
        /// <param name="path">
        /// The category path that should be displayed when this category is chosen.
        /// </param>
        public TaskCategory(string name, string path)
            : this(name, path, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the TaskCategory class with a name, a path, and the
        /// designation whether or not the category should be visible.  Visibility allows
        /// programs who add tasks to the Shell Tasks the ability to specify whether or not
        /// they want the category shown in the System Explorer's Tasks categories list.
        /// </summary>
        /// <param name="name">
        /// The name of the category.  This is the name that will be displayed in the categories
        /// list in the System Explorer's Tasks.
        /// </param>
        /// <param name="path">
        /// The category path that should be displayed when this category is chosen.
        /// </param>
        /// <param name="visible">
        /// Whether or not the category should be visible.  false will cause the category
        /// to not be shown in the System Explorer's Tasks list of categories.
        /// </param>
        public TaskCategory(string name, string path, bool visible)
        {
            _name = name;
            // Set through the property so the length check also applies to constructed categories;
            // the name is not checked and may be null.
            this.Path = path;
            _visible = visible;
        }

        #region private functions

        /// <summary>
        /// Callback method that retrieve the Category's properties from an XmlNode.
        /// Called internally by the constructors.
        /// </summary>
        private void FromXml(XmlNode xmlCategory)
        {
            // Retrieve the Name of the category
            XmlNode name = xmlCategory.Attributes.GetNamedItem("Name");
            // Name is required; a category element without it throws before Path or Visible are
            // read.
            if (name != null)
            {
                _name = name.Value;
            }
            else
            {
                throw new ArgumentException(Strings.NoNameAttributeFoundInTaskCategory, "xmlCategory");
            }

            // Retrieve the Path of the category
            XmlNode path = xmlCategory.Attributes.GetNamedItem("Path");
            // Path is optional and stays null when the attribute is missing.
            if (path != null)
            {
                this.Path = path.Value;
            }


            // Retrieve whether or not the category is visible in the categories list.
            XmlNode visible = xmlCategory.Attributes.GetNamedItem("Visible");
            if (visible != null)
            {
                // XmlConvert accepts only "true", "false", "1" or "0", and throws FormatException
                // on anything else, such as "True".
                _visible = XmlConvert.ToBoolean(visible.Value);
            }
        }
        #endregion
    }
}
