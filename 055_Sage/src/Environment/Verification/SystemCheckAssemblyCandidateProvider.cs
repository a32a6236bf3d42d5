namespace Sage.Environment.Verification
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Xml;
    using System.Xml.XPath;

    using Configuration;

    using Internal;

    using LinkedSourceCodeFiles;

    using ObjectModel;

    /// <summary>
    ///     Provides assembly candidates from the SystemCheck assembly configuration files located in the
    ///     library application data folder.
    /// </summary>
    public sealed class SystemCheckAssemblyCandidateProvider : IAssemblyCandidateProvider
    {
        // Methods

        /// <summary>
        ///     Gets a collection of assembly candidates for the system check.
        /// </summary>
        /// <remarks>
        ///     <para>
        ///         An entry's 'Name' attribute is used as the candidate when present. Otherwise, paths specified with the
        ///         codebase attribute are resolved using the <see cref="PathRegistrar.ResolveUrl" /> method and their
        ///         directories are added as supplementary resolve directories.
        ///     </para>
        ///     <para>
        ///         The assembly configuration files must be located in the
        ///         <![CDATA[{LibraryApplicationDataFolder}\SystemCheck\Assemblies]]> folder.
        ///     </para>
        /// </remarks>
        /// <returns>Returns a collection of assembly candidates for the system check.</returns>
        /// 
        /// <exception cref="AssemblyConfigurationSchemaException">
        ///     Thrown if a configuration file is not a well-formed XML document.
        /// </exception>
        public ReadOnlyCollection<string> GetAssemblyCandidates()
        {
            List<string> candidates = new List<string>();
            string filePath = string.Format(
                CultureInfo.InvariantCulture,
                Constants.SystemCheckAssembliesPathFormat,
                LibraryConstants.LibraryApplicationDataFolder(LibraryManager.SharedConfigLocation));

            // Every .xml file under the folder is read, including those in subfolders, and
            // candidates keep file order with duplicates, since nothing removes repeats. A missing
            // folder makes Directory.GetFiles throw instead of returning an empty list.
            foreach (string fileName in Directory.GetFiles(filePath, Constants.XmlFileSpec, SearchOption.AllDirectories))
            {
                XPathNavigator navigator = null;

                try
                {
                    navigator = new XPathDocument(fileName, XmlSpace.Default).CreateNavigator();
                }
                catch (XmlException exception)
                {
                    // A malformed file stops the whole scan, so no candidates are returned even
                    // from files that parsed before it.
                    throw new AssemblyConfigurationSchemaException(
                        fileName,
                        string.Format(
                            CultureInfo.CurrentUICulture,
                            Strings.AssemblyConfigurationSchemaErrorFormat,
                            Path.GetFileName(fileName)),
                        exception);
                }

                XPathNodeIterator iterator = navigator.Select(Constants.AssemblyExpression);

                while (iterator.MoveNext())
                {
                    string codebase = iterator.Current.GetAttribute(Constants.CodebaseAttribute, string.Empty);
                    string name = iterator.Current.GetAttribute("Name", string.Empty);

                    // Name takes precedence, so an entry with both attributes never resolves its
                    // codebase or adds a resolve directory. An entry with neither attribute is
                    // skipped without any error.
                    if (!string.IsNullOrEmpty(name))
                    {
                        candidates.Add(name);
                    }
                    else if (!string.IsNullOrEmpty(codebase))
                    {
                        string result = PathRegistrar.ResolveUrl(codebase);

                        candidates.Add(result);
                        // The resolved path's folder is registered so that the check can later
                        // load dependencies that sit next to this assembly.
                        LibraryManager.AddSupplementaryResolveDirectory(Path.GetDirectoryName(result));
                    }
                }
            }

            // An empty folder yields an empty collection, not null.
            return candidates.AsReadOnly();
        }
    }
}
