using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Microsoft.Win32;

namespace Sage.ComponentServices
{
    /// <summary>
    /// Lists the COM classes registered as implementing a component category. Categories are
    /// read from HKEY_CLASSES_ROOT\Component Categories (a category's description values hold its
    /// name) and classes from HKEY_CLASSES_ROOT\CLSID\{clsid}\Implemented Categories.
    /// </summary>
    internal static class ComCategoryLister
    {
        /// <summary>
        /// Returns &lt;Components&gt; with one &lt;Component ActivationType="COM" ProgID="..."/&gt;
        /// for each registered class with a ProgID in the category, in the same form as
        /// DotNetComponentFinder's list. With no such category the list is empty.
        /// </summary>
        public static string ComponentsInCategory(string categoryName)
        {
            var result = new StringWriter();
            var writer = new XmlTextWriter(result);
            writer.WriteStartElement("Components");

            List<string> catIds = CategoryIds(categoryName);
            if (catIds.Count > 0)
            {
                using (RegistryKey clsids = Registry.ClassesRoot.OpenSubKey("CLSID"))
                {
                    foreach (string clsid in clsids == null ? new string[0] : clsids.GetSubKeyNames())
                    {
                        string progId = ProgIdInCategories(clsids, clsid, catIds);
                        if (progId != null)
                        {
                            writer.WriteStartElement("Component");
                            writer.WriteAttributeString("ActivationType", "COM");
                            writer.WriteAttributeString("ProgID", progId);
                            writer.WriteEndElement();
                        }
                    }
                }
            }

            writer.WriteEndElement();
            return result.ToString();
        }

        /// <summary>
        /// The CATIDs whose description, in any language, is the category name.
        /// </summary>
        private static List<string> CategoryIds(string categoryName)
        {
            var ids = new List<string>();
            using (RegistryKey categories = Registry.ClassesRoot.OpenSubKey("Component Categories"))
            {
                if (categories == null)
                {
                    return ids;
                }

                foreach (string catId in categories.GetSubKeyNames())
                {
                    using (RegistryKey category = categories.OpenSubKey(catId))
                    {
                        foreach (string valueName in category.GetValueNames())
                        {
                            if (categoryName == category.GetValue(valueName) as string)
                            {
                                ids.Add(catId);
                                break;
                            }
                        }
                    }
                }
            }
            return ids;
        }

        private static string ProgIdInCategories(RegistryKey clsids, string clsid, List<string> catIds)
        {
            using (RegistryKey implemented = clsids.OpenSubKey(clsid + "\\Implemented Categories"))
            {
                if (implemented == null)
                {
                    return null;
                }

                foreach (string catId in catIds)
                {
                    using (RegistryKey found = implemented.OpenSubKey(catId))
                    {
                        if (found != null)
                        {
                            using (RegistryKey progId = clsids.OpenSubKey(clsid + "\\ProgID"))
                            {
                                return progId == null ? null : progId.GetValue(null) as string;
                            }
                        }
                    }
                }
            }
            return null;
        }
    }
}
