using System;
using System.Collections.Generic;
using System.IO;

namespace JallaNor.WordDocumentAddinSetupSupport
{
    /// <summary>
    /// Support class for updating (setup project custom action) add-in installation manifests.
    /// </summary>
    public class DocumentCustomizer
    {
        #region Constructors - DocumentCustomizer Class
        public DocumentCustomizer()
        {
        }
        #endregion

        #region Methods - DocumentCustomizer Class
        #region Methods - Public
        public void CustomizeDocuments(string strDeploymentManifestFilename, string strAssemblyFilename,
            string strDocumentDirectory)
        {
            string[] strFilenameCustomizationsSaved = null;
            System.Uri uriManifest = null;

            // Any non-empty string that parses as a relative or absolute URI passes; this URI is
            // what AddCustomization records for new documents.
            if (!System.Uri.TryCreate(strDeploymentManifestFilename, UriKind.RelativeOrAbsolute, out uriManifest))
            {
                // Deployment manifest filename is not specified or is not a valid URI, no customizing to do.
                throw new ApplicationException("The deployment manifest filename is not specified or is not valid.");
            }

            if (string.IsNullOrEmpty(strAssemblyFilename))
            {
                // Assembly for customizations is not specified, no customizing to do.
                throw new ApplicationException("The assembly filename is not specified.");
            }

            if (string.IsNullOrEmpty(strDocumentDirectory))
            {
                // Document directory is not specified, no documents to find.
                throw new ApplicationException("The document directory is not specified.");
            }

            List<string> lstErrors = new List<string>();

            string strLogMessage = "Added customizations to:";

            // Only .docx files are matched, in the given folder and every subfolder; an empty tree
            // simply does nothing.
            foreach (string strDocument in Directory.GetFiles(strDocumentDirectory, "*.docx", System.IO.SearchOption.AllDirectories))
            {
                // Each document is handled on its own: a failure is recorded in lstErrors and the
                // loop moves on, so one bad file never stops the rest.
                try
                {
                    WordDocumentAddinSupport.Services.FileService fileService = new WordDocumentAddinSupport.Services.FileService();
                    // Read-only must be cleared first, since both branches below write into the
                    // document file.
                    fileService.TurnOffReadOnly(strDocument);

                    // Documents that already carry a customization only get their manifest
                    // location rewritten, because adding a customization twice is not attempted.
                    if (Microsoft.VisualStudio.Tools.Applications.ServerDocument.IsCustomized(strDocument))
                    {
                        // Document already has customizations, so just reset deployment manifest
                        //  in case it has changed.
                        WordDocumentAddinSupport.WordDocuments.DocumentHelper.SetAbsoluteDeploymentManifestURL(strDocument,
                            strDeploymentManifestFilename, false);
                    }
                    else
                    {
                        // Add customizations
                        Microsoft.VisualStudio.Tools.Applications.ServerDocument.AddCustomization(strDocument,
                            strAssemblyFilename, _guidSolutionID, uriManifest, false, out strFilenameCustomizationsSaved);
                    }

                    // Reached only when the document was handled without an exception, so the log
                    // lists successes only.
                    strLogMessage += string.Format("\n{0}", strDocument);
                }
                catch (Exception ex)
                {
                    // Log error from document
                    lstErrors.Add(string.Format("Document '{0}':  {1}", strDocument, ex.Message));
                }
            }

            if (lstErrors.Count > 0)
            {
                // Report every document that could not be customized once all have been tried.
                throw new ApplicationException(string.Format("Customization failed for one or more documents:\n{0}\n{1}",
                    string.Join("\n", lstErrors.ToArray()), strLogMessage));
            }
        }
        #endregion
        #endregion

        #region Constant, Enumeration, and Structure Declarations - DocumentCustomizer Class
        /// <summary>
        /// Every document customized here gets this same solution ID.
        /// </summary>
        private static readonly Guid _guidSolutionID = new Guid(JallaNor.WordDocumentAddinSupport.WordDocuments.DocumentHelper.SolutionGUID);
        #endregion
    }
}
