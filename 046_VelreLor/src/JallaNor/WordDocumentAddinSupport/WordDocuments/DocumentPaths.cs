/*
 * Builds paths under the accounting enterprise app-data folder for the Word integration: a master
 * template file, a user template folder, and a text file naming a shared server directory.
 * ServerSharedDirectory reads that text file on every access, cleans its first line and
 * substitutes the SAGE_SANDBOX environment variable into it. Any failure while reading yields an
 * empty string.
 */
using System;
using System.IO;

namespace JallaNor.WordDocumentAddinSupport.WordDocuments
{
    /// <summary>
    /// Handle shared locations, etc.
    /// </summary>
    public static class DocumentPaths
    {
        private static string ServerSharedLocationFilename
        {
            get
            {
                return "ServerSharedLocation.txt";
            }
        }

        private static string FullServerSharedLocationFilename
        {
            get
            {
                return Path.Combine(Sage.Configuration.Paths.Accounting.EnterpriseAppDataFolder,
                                    "Accounting", "Misc", ServerSharedLocationFilename);
            }
        }

        /// <summary>
        /// Service method to get the location where the CrystalData folder is to be located.
        /// </summary>
        public static string ServerSharedDirectory
        {
            get
            {
                string strFilename = "";
                try
                {
                    // ReadAllLines already splits on line breaks, so only the first line is used,
                    // and an empty file leaves the result empty.
                    string[] strs = File.ReadAllLines(FullServerSharedLocationFilename);
                    // Example: a first line "$(SAGE_SANDBOX)\Shared" with SAGE_SANDBOX set to
                    // C:\Box becomes C:\Box\Shared; if the variable is unset, the placeholder is
                    // simply removed.
                    if (strs.GetLength(0) > 0)
                        strFilename = strs[0].Replace("\n", "").Replace("\t", "").Replace("$(SAGE_SANDBOX)", Environment.GetEnvironmentVariable("SAGE_SANDBOX"));
                }
                catch
                {
                    // ignore... for the WAN case
                    // or no sandbox.. and not in a WAN
                }
                // A missing file or any exception leaves the empty string, so callers see "" when
                // no shared location is configured.
                return strFilename;
            }
        }

        private static string MasterTemplateFilename
        {
            get
            {
                return "JallaNor.WordDocumentAddinMasterTemplate.docx";
            }
        }

        public static string FullMasterTemplateFilename
        {
            get
            {
                // The master template and the user template folder share the base
                // EnterpriseAppDataFolder\Accounting\WordIntegration.
                return Path.Combine(Sage.Configuration.Paths.Accounting.EnterpriseAppDataFolder,
                                    "Accounting", "WordIntegration", "MasterTemplate",
                                    MasterTemplateFilename);
            }
        }

        public static string UserTemplateDirectory
        {
            get
            {
                return Path.Combine(Sage.Configuration.Paths.Accounting.EnterpriseAppDataFolder,
                                    "Accounting", "WordIntegration", "UserTemplate");
            }
        }
    }
}
