using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using Sage.Activation;
using Sage.Configuration;

namespace Sage.ComponentServices
{
    /// <summary>
    /// Provides services for finding components in a directory.
    /// Components can be found based on location, and if they support
    /// a specified interface.
    /// </summary>
    /// <remarks>
    /// Utilizes this class when you need to search through a directory for
    /// a component that belongs to a particular category or whether they support
    /// a certain interface.
    /// </remarks>
    [ComVisible(false)]
    public class DotNetComponentFinder
    {
        /// <summary>
        /// Length limits checked by the Validate and GetDirectoryInfo helpers below; a longer value
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public const int MAX_CATEGORY_NAME_SIZE = 100;
        public const int MAX_ATTRIBUTE_NAME_SIZE = 100;
        public const int MAX_LOCATION_SIZE = 2000;

        private DotNetComponentFinder()
        {
        }

        /// <summary>
        /// Provides a list of all the .NET assemblies which belong to the specified category
        /// for components registered in the configured categories directory.
        /// </summary>    
        /// <param name="categoryName">The category name to use in the search.</param>
        /// <returns>An Xml string containing the list of all the assemblies that are members of the specified category.</returns>
        /// <remarks>
        /// Utilze this method when you want to find the .NET components in a 
        /// category in the configured categories directory.
        /// If you want to search in a different directory use the other overload
        /// of this method.
        /// </remarks>
        public static string ComponentsInCategory(string categoryName)
        {
            return ComponentsInCategory(categoryName,
                    Paths.ConfigSubFolder("Categories"));
        }

        /// <summary>
        /// Provides a list of all the .NET assemblies which belong to the specified category in the
        /// specified directory.
        /// </summary>
        /// <param name="categoryName">The category name to use in the search.</param>
        /// <param name="location">The directory where the search should occur.</param>
        /// <returns>An Xml string containing the list of all the assemblies that are members of the specified category.</returns>
        /// <remarks>
        /// This method provides more flexibility in that you can specify the directory to
        /// search in.  This type of search is useful when you have a set of components living in a
        /// different path and that path has not already been set.
        /// </remarks>
        public static string ComponentsInCategory(string categoryName, string location)
        {
            // Validation comes before any file access, so bad input throws instead of giving an
            // empty list.
            ValidateCategoryName(categoryName);

            DirectoryInfo dir = GetDirectoryInfo(location);
            var result = new StringWriter();
            var writer = new XmlTextWriter(result);

            writer.WriteStartElement("Components");

            // Only the top folder is scanned; subfolders are not searched.
            FileInfo[] fileInfos = dir.GetFiles();
            
            foreach (FileInfo fInfo in fileInfos)
            {
                // Lowercased so ".XML" files are matched too.
                if (fInfo.Extension.ToLower() == ".xml")
                {
                    // One bad file is skipped without stopping the scan. An error partway through
                    // a file can still leave that file's earlier entries in the output.
                    try
                    {
                        var doc = new XmlDocument();
                        doc.Load(fInfo.FullName);

                        // The name is quoted by ToXPathLiteral, so quotes in it cannot break the
                        // query. Matching is exact and case-sensitive.
                        XmlNodeList nodes = doc.SelectNodes(String.Format(
                            "//Components/Component/Category[@Name={0}]", ToXPathLiteral(categoryName)));
                        foreach (XmlNode node in nodes)
                        {
                            // The Category element sits inside the Component element, so the
                            // parent holds the Assembly, Type and Codebase attributes.
                            XmlNode parentNode = node.ParentNode;
                            if (parentNode != null)
                            {
                                writer.WriteStartElement("Component");
                                writer.WriteAttributeString("ActivationType",
                                    "DOT_NET");
                                writer.WriteAttributeString("Assembly",
                                    ActivationTypeNode.GetAssemblyAttributeValue(parentNode));
                                writer.WriteAttributeString("Type",
                                    ActivationTypeNode.GetTypeAttributeValue(parentNode));
                                    
                                // Codebase is written only when the source element has one, so
                                // callers must treat it as optional.
                                if (parentNode.Attributes.GetNamedItem("Codebase") != null)
                                    writer.WriteAttributeString("Codebase",
                                        ActivationTypeNode.GetCodebaseAttributeValue(parentNode));

                                writer.WriteEndElement();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        //swallow any file that isn't in xml format
                        System.Diagnostics.Debug.Write(e.Message);
                    }
                }
            }

            // Closes the Components root; with no matches the result is an empty Components
            // element.
            writer.WriteEndElement();
            return (result.ToString());
        }

        /// <summary>
        /// Provides a list of all the .NET assemblies in the application base directory which have types that belong to the specified attribute.
        /// </summary>
        /// <param name="attributeName">The name of the custom attribute to search for.</param>
        /// <returns>An Xml string containing the list of all the assemblies that are members of the specified attribute.</returns>
        /// <remarks>
        /// Call this method when you want to find types which use a specific attrbute. The attrbute
        /// must already be deployed on a .NET component.  This searches for types that use
        /// the attribute.
        /// </remarks>
        public static string ComponentsWithAttribute(string attributeName)
        {
            return (ComponentsWithAttribute(attributeName, AppDomain.CurrentDomain.BaseDirectory));
        }

        /// <summary>
        /// Provides a list of all the .NET assemblies in the specified directory which have types that belong to the specified attribute.
        /// </summary>
        /// <param name="attributeName">The name of the custom attribute to search for.</param>
        /// <param name="location">The directory to search in for types.</param>
        /// <returns>An Xml string containing the list of all the assemblies that are members of the specified attribute.</returns>
        /// <remarks>
        /// Call this method when you want to find types which use a specific attrbute. The attrbute
        /// must already be deployed on a .NET component.  This searches for types that use
        /// the attribute.
        /// </remarks>
        public static string ComponentsWithAttribute(string attributeName, string location)
        {
            // The name is normalized first, so "Foo" and "FooAttribute" find the same attribute.
            attributeName = ValidAttributeArgument(attributeName);
            DirectoryInfo dir = GetDirectoryInfo(location);

            var result = new StringWriter();
            var writer = new XmlTextWriter(result);

            writer.WriteStartElement("Components");

            FileInfo[] fileInfos = dir.GetFiles();

            foreach (FileInfo fInfo in fileInfos)
            {
                if (fInfo.Extension.ToLower() == ".dll")
                {
                    try
                    {
                        // load the assembly into the current AppDomain
                        Assembly assembly = Assembly.LoadFrom(fInfo.FullName);

                        foreach (Type type in assembly.GetExportedTypes())
                        {
                            // Get the custom attributes for each type
                            object[] attributes = type.GetCustomAttributes(false);

                            // Compared by short type name only, so same-named attributes from
                            // different namespaces all match. Inherited attributes are skipped
                            // because GetCustomAttributes is called with false.
                            foreach (Attribute attrib in attributes)
                            {
                                if (attrib.GetType().Name == attributeName)
                                {
                                    writer.WriteStartElement("Component");
                                    writer.WriteAttributeString("ActivationType",
                                                                "DOT_NET");
                                    writer.WriteAttributeString("Assembly",
                                                                assembly.GetName().Name);
                                    writer.WriteAttributeString("Type", type.FullName);
                                    writer.WriteEndElement();
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // do nothing if the file is not a .NET assembly
                    }
                }
            }

            writer.WriteEndElement();
            return (result.ToString());
        }

        /// <summary>
        /// Searches the application base directory and returns the types which are of the specified interface or they are derived from the specified class.
        /// </summary>
        /// <param name="componentType">The System.Type of an interface or a class.</param>
        /// <returns>An Xml string containing the list of all the types for the specified interface or derived class.</returns>
        public static string ComponentsOfType(Type componentType)
        {
            return (ComponentsOfType(componentType, AppDomain.CurrentDomain.BaseDirectory));
        }

        /// <summary>
        /// Searches the specified directory for all types that match the specified type.
        /// </summary>
        /// <param name="componentType">The System.Type of an interface or a class.</param>
        /// <param name="location">The directory to search in for types.</param>
        /// <returns>An Xml string containing the list of all the types for the specified interface or derived class.</returns>
        public static string ComponentsOfType(Type componentType, string location)
        {
            ValidateComponentIsClassOrInterface(componentType);
            DirectoryInfo dir = GetDirectoryInfo(location);

            var result = new StringWriter();
            var writer = new XmlTextWriter(result);

            writer.WriteStartElement("Components");

            FileInfo[] fileInfos = dir.GetFiles();

            foreach (FileInfo fInfo in fileInfos)
            {
                if (fInfo.Extension.ToLower() == ".dll")
                {
                    try
                    {
                        // load the assembly into the current AppDomain
                        Assembly assembly = Assembly.LoadFrom(fInfo.FullName);

                        foreach (Type componentToScan in assembly.GetExportedTypes())
                        {
                            // Both checks compare FullName, not type identity, so a same-named
                            // type from another assembly or load context still counts. The
                            // searched type itself is not listed, because only base types and
                            // interfaces are checked.
                            if (TypeIsDerivedFrom(componentType, componentToScan) || 
                                TypeImplementsInterface(componentType, componentToScan))
                            {
                                writer.WriteStartElement("Component");
                                writer.WriteAttributeString("ActivationType",
                                                            "DOT_NET");
                                writer.WriteAttributeString("Assembly",
                                                            assembly.GetName().Name);
                                writer.WriteAttributeString("Type",
                                                            componentToScan.FullName);
                                writer.WriteEndElement();
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // do nothing if the file is not a .NET assembly
                    }
                }
            }

            writer.WriteEndElement();
            return (result.ToString());
        }

        #region Helpers

        /// <summary>
        /// Starts at the immediate base type, so a type is never counted as derived from itself.
        /// </summary>
        private static bool TypeIsDerivedFrom(Type baseClass, Type type)
        {
            bool retVal = false;
            Type searchType = type.BaseType;

            while (searchType != null)
            {
                if (searchType.FullName == baseClass.FullName)
                {
                    retVal = true;
                    break;
                }
                searchType = searchType.BaseType;
            }

            return retVal;
        }

        /// <summary>
        /// GetInterfaces includes interfaces inherited from base types and other interfaces.
        /// </summary>
        private static bool TypeImplementsInterface(Type interfaceType, Type type)
        {
            bool retVal = false;
            Type[] implementedInterfaces = type.GetInterfaces();

            foreach (Type implementedInterface in implementedInterfaces)
            {
                if (implementedInterface.FullName == interfaceType.FullName)
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        private static void ValidateComponentIsClassOrInterface(Type componentType)
        {
            if (componentType == null)
                throw new ArgumentNullException("componentType", Strings.NullComponentType);
            // Structs, enums and similar types are rejected because they cannot be a base class
            // for a match.
            if (!(componentType.IsClass || componentType.IsInterface))
                throw new ArgumentException(Strings.InvalidTypeOnlyClassOrInterfaceCanBeSearched, "componentType");
        }

        private static void ValidateCategoryName(string categoryName)
        {
            // An empty name also raises ArgumentNullException, not ArgumentException.
            if ((categoryName == null) || (categoryName.Length == 0))
                throw new ArgumentNullException("categoryName", Strings.EmptyOrNullCategoryName);
            if (categoryName.Length > MAX_CATEGORY_NAME_SIZE)
                throw new ArgumentOutOfRangeException("categoryName", categoryName.Length.ToString(),
                                                      String.Format(
                                                          Strings.MaximumOfCharactersIsAllowedForCategoryNameFormat,
                                                          MAX_CATEGORY_NAME_SIZE));
        }

        /// <summary>
        /// XPath 1.0 has no escape characters in literals, so the quote style is chosen to avoid
        /// the quotes in the value. For example, ab"c'd contains both quotes and becomes
        /// concat("ab",'"',"c'd").
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (value.IndexOf('"') < 0)
                return "\"" + value + "\"";
            if (value.IndexOf('\'') < 0)
                return "'" + value + "'";
            return "concat(\"" + value.Replace("\"", "\",'\"',\"") + "\")";
        }

        private static string ValidAttributeArgument(string attributeName)
        {
            if ((attributeName == null) || (attributeName.Length == 0))
                throw new ArgumentNullException("attributeName", Strings.EmptyOrNullAttributeName);
            if (attributeName.Length > MAX_ATTRIBUTE_NAME_SIZE)
                throw new ArgumentOutOfRangeException("attributeName", attributeName.Length.ToString(),
                                                      String.Format(
                                                          Strings.MaximumOfCharactersIsAllowedForAttributeNameFormat,
                                                          MAX_ATTRIBUTE_NAME_SIZE));

            // The suffix check is case-sensitive; the suffix is added after the length check, so
            // the result can be up to 9 characters longer than the limit.
            if (attributeName.EndsWith("Attribute") == false)
                attributeName = attributeName + "Attribute";

            return (attributeName);
        }

        private static DirectoryInfo GetDirectoryInfo(string location)
        {
            if ((location == null) || (location.Length == 0))
                throw new ArgumentNullException("location", Strings.EmptyOrNullLocation);
            if (location.Length > MAX_LOCATION_SIZE)
                throw new ArgumentOutOfRangeException("location", location.Length.ToString(),
                                                      String.Format(
                                                          Strings.MaximumOfCharactersAllowedForLocationFormat,
                                                          MAX_LOCATION_SIZE));

            var dir = new DirectoryInfo(location);

            // A path that names a file, not a folder, also fails this check.
            if (dir.Exists == false)
                throw new ArgumentException(Strings.InvalidPath, "location");
            return (dir);
        }

        #endregion Helpers
    }
}
