namespace Sage.Desktop
{
    using System.Xml;

    public class CodebaseUpdater : IConfigUpdateProvider
    {
        /// <summary>
        /// Stays null until an Update call adds an attribute, and a later call that adds nothing
        /// does not reset it.
        /// </summary>
        private string _updatedConfig = null;
        public CodebaseUpdater(){}

        public bool Update(string configXml)
        {
            string[] documentNodes = {"//Task", "//TaskPolicy", "//ExecutePolicy", "//DynamicProvider"};
            bool updated = false;
            XmlDocument xmlConfig = new XmlDocument();
            xmlConfig.LoadXml(configXml);

            foreach (string sPath in documentNodes)
            {

                XmlNodeList nodeList = xmlConfig.SelectNodes(sPath);

                foreach (XmlNode xmlNode in nodeList)
                {
                    // Elements without an Assembly attribute are skipped, and assembly names must
                    // match exactly, including case.
                    if(xmlNode.Attributes.GetNamedItem("Assembly") != null && IsSolvinorSpecificAssembly(xmlNode.Attributes.GetNamedItem("Assembly").Value))
                    {
                        XmlAttribute codeBase = null;
                        if(xmlNode.Attributes.GetNamedItem("Codebase") != null)
                        {
                            codeBase = (XmlAttribute) xmlNode.Attributes.GetNamedItem("Codebase");
                        }
                        else
                        {
                            codeBase = xmlConfig.CreateAttribute("Codebase");
                            codeBase.Value = "[tspath://shared]";
                            xmlNode.Attributes.Append(codeBase);
                            updated = true;
                        }

                    }
                }
            }
            if(updated)
            {
                _updatedConfig = xmlConfig.OuterXml;
            }
            return updated;
        }
        private bool IsSolvinorSpecificAssembly(string assemblyName)
        {
            return (assemblyName == "tsDesktopTasks" ||
                assemblyName == "tsDesktopTaskProviders" ||
                assemblyName == "tsDesktopTaskPolicies" ||
                assemblyName == "tsInqMnu" ||
                assemblyName == "tsShellReportWindow");
        }
        public string UpdatedConfig
        {
            get { return _updatedConfig;    }
        }
    }
}
