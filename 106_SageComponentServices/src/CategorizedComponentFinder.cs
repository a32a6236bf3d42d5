using System;
using System.Xml;
using Sage.Configuration;

namespace Sage.ComponentServices
{
    /// <summary>
    /// Provides support for searching for components that belong to a 
    /// particular category.
    /// </summary>
    public class CategorizedComponentFinder
    {
        /// <summary>
        /// Not read anywhere in this class; the category name limit that is enforced is the one in
        /// DotNetComponentFinder.
        /// </summary>
        public const int MAX_CATEGORY_NAME_SIZE = 100;

        /// <summary>
        /// Private so the class is used only through its static methods.
        /// </summary>
        private CategorizedComponentFinder()
        {
        }

        /// <summary>
        /// Accesses the configured categories directory, and returns the components 
        /// which belong to the specified category name.        
        /// </summary>
        /// <param name="categoryName">The category name to search for.</param> 
        /// <returns>A string containing the .NET and COM components which belong to the specified category</returns>
        /// <remarks>
        /// The components are retrieved in Xml format. The Xml string
        /// retrieved has the following structure with any number of Component nodes.
        /// This is the same structure that is retrieved by the DotNetComponentFinder component.
        /// <instructions>
        /// &lt;?xml version="1.0"?>
        /// &lt;Components>
        /// &lt;Component ActivationType="DOT_NET" Assembly="the name of the assembly" Type="the name of the type" />  
        /// &lt;/Components>      
        /// </instructions>
        /// </remarks>        
        public static string ComponentsInCategory(string categoryName)
        {
            // Searches the "Categories" subfolder given by Paths.ConfigSubFolder for the .NET
            // part; the COM part does not use a folder.
            return ComponentsInCategory(categoryName,
                Paths.ConfigSubFolder("Categories"));
        }

        /// <summary>
        /// Accesses the specified directory, and returns the components 
        /// which belong to the specified category name.
        /// </summary>
        /// <param name="categoryName">The category name to search for.</param>
        /// <param name="location">The directory to search in for types.</param>
        /// <returns>A string containing the .NET and COM components which belong to the specified category</returns>
        /// <remarks>
        /// The components are retrieved in Xml format. The Xml string
        /// retrieved has the following structure with any number of Component nodes.
        /// This is the same structure that is retrieved by the DotNetComponentFinder component.
        /// <instructions>
        /// &lt;?xml version="1.0"?>
        /// &lt;Components>
        /// &lt;Component ActivationType="DOT_NET" Assembly="the name of the assembly" Type="the name of the type" />  
        /// &lt;/Components>      
        /// </instructions>
        /// </remarks>   
        public static string ComponentsInCategory(string categoryName, string location)
        {
            // Runs first, so an empty, null, over-long name or a missing folder throws before any
            // COM lookup happens.
            string xmlDotNet = DotNetComponentFinder.ComponentsInCategory(categoryName, location);
            
            var doc = new XmlDocument();
            doc.LoadXml(xmlDotNet);

            // Not read afterwards; only the COM list below is walked.
            XmlNodeList comLst = doc.SelectNodes("//Component");
            string xmlCom = ComCategoryLister.ComponentsInCategory(categoryName);
            
            var comdoc = new XmlDocument();
            comdoc.LoadXml(xmlCom);

            XmlNodeList lst = comdoc.SelectNodes("//Component");
            // The .NET result always has a Components root, even with no matches, so this is
            // non-null when the .NET finder returns normally.
            XmlNode components = doc.SelectSingleNode("//Components");

            foreach (XmlNode node in lst)
            {
                // A node from another document must be imported before it can be appended here;
                // true copies its attributes and children too.
                XmlNode newNode = doc.ImportNode(node, true);
                components.AppendChild(newNode);
            }

            // .NET entries come first, then COM entries in their own order. Nothing is
            // de-duplicated, so a component listed by both appears twice.
            return (doc.OuterXml);
        }

    }
}
