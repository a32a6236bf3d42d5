/*
 * Reads the console's message and command strings by name from the embedded Properties.Resources
 * resource, through one shared ResourceManager, in Culture, on every get.
 */
using System.Globalization;
using System.Resources;

namespace VelreLor.ReportConsole
{
    /// <summary>
    /// The strings in Properties/Resources.resx.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The base name must match the embedded resource's full name, or every lookup throws
        /// MissingManifestResourceException.
        /// </summary>
        private static readonly ResourceManager resourceManager = new ResourceManager("VelreLor.ReportConsole.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// When left null, lookups use the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        private static string Get(string name)
        {
            // Gives null when the name is not among the resources.
            return resourceManager.GetString(name, Culture);
        }

        internal static string ExportPDFCommand { get { return Get("ExportPDFCommand"); } }
        internal static string InvalidContextInformationErrorMessage { get { return Get("InvalidContextInformationErrorMessage"); } }
        internal static string InvalidCommandErrorFormat { get { return Get("InvalidCommandErrorFormat"); } }
        internal static string CouldNotInitializeReportErrorFormat { get { return Get("CouldNotInitializeReportErrorFormat"); } }
        internal static string CouldNotSetReportParameterErrorFormat { get { return Get("CouldNotSetReportParameterErrorFormat"); } }
        internal static string CouldNotExportPDFFileErrorFormat { get { return Get("CouldNotExportPDFFileErrorFormat"); } }
        internal static string InvalidReportErrorFormat { get { return Get("InvalidReportErrorFormat"); } }
    }
}
