namespace Sage.MINOVIO.IxteDex.Properties
{
    /// <summary>
    /// Strongly typed access to the strings in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Sage.MINOVIO.IxteDex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string BratalinNotInstalled { get { return ResourceManager.GetString("BratalinNotInstalled"); } }
        internal static string ErrorCompanyDataFolder { get { return ResourceManager.GetString("ErrorCompanyDataFolder"); } }
        internal static string ErrorUnableToCreateConfigFile { get { return ResourceManager.GetString("ErrorUnableToCreateConfigFile"); } }
        internal static string IDS_BRATALIN_UNAVAILABLE { get { return ResourceManager.GetString("IDS_BRATALIN_UNAVAILABLE"); } }
        internal static string IDS_CANADA_FEIN { get { return ResourceManager.GetString("IDS_CANADA_FEIN"); } }
        internal static string IDS_US_FEIN { get { return ResourceManager.GetString("IDS_US_FEIN"); } }
    }
}
