/*
 * Migrates a desktop configuration in a fixed sequence. It first rewrites Solvinor type namespaces
 * to Sage in the raw XML text. Then, on the parsed document, it renames one task, deletes another,
 * repoints web-link tasks, moves Crystal report tasks to another assembly and adds file-exists
 * policies. The namespace step edits the string held in _config, and ConfigDocument parses that
 * string only on its first access, so UpdateNamespaces must run before any step that touches the
 * document.
 */
using System;
using System.Xml;

namespace Sage.Desktop
{
    public class TSOfficeUpdater : IConfigUpdateProvider
    {
        private XmlDocument _configDocument;
        private string _config = string.Empty; 

        public TSOfficeUpdater(){}

        private string ConfigXml
        {
            get { return _config; }
            set { _config = value; }
        }

        private XmlDocument ConfigDocument
        {
            get {
                if (_configDocument == null)
                {
                    _configDocument = new XmlDocument();
                    _configDocument.LoadXml(ConfigXml);
                }
                return _configDocument;         
            }
        }
        public string UpdatedConfig
        {
            get { return ConfigDocument.OuterXml;    }
        }

        public bool Update(string configXml)
        {
            bool updated = false;
            ConfigXml = configXml;

            // This runs first because the later steps read ConfigDocument, which fixes the text at
            // that moment, so a rename made afterwards would never reach UpdatedConfig.
            updated |= UpdateNamespaces();
            updated |= UpdateBLTasks();          
            updated |= UpdatePJTasks();
            updated |= UpdateWebLinkTasks();
            updated |= UpdateCrystalTasks();

            updated |= FileExistsPolicyUpdater.Update(ConfigDocument);

            return updated;
        }

        private bool UpdateNamespaces()
        {
            bool updated = false;
            // The more specific prefix is replaced first so "Solvinor.PlatformServices.X"
            // becomes "Sage.X" instead of "Sage.PlatformServices.X".
            updated |= UpdaterUtil.UpdateNamespace(ref _config, "Solvinor.PlatformServices.", "Sage.");
            updated |= UpdaterUtil.UpdateNamespace(ref _config, "Solvinor.", "Sage.");
            // Restores the Solvinor prefix for this one provider after the general rewrite, and
            // the restore does not change the returned flag.
            if (_config.Contains("Type=\"Sage.pjComServer.CustomLogTaskProvider\""))
            {
                _config = _config.Replace("Type=\"Sage.pjComServer.CustomLogTaskProvider\"",
                                        "Type=\"Solvinor.pjComServer.CustomLogTaskProvider\"");
            }
            return updated;
        }

        // Points the activity report task at its report number 3008.
        private bool UpdateBLTasks()
        {
            DummyTask dummyTask = new DummyTask();
            dummyTask.LongName = "BL > [303I]-Based [306IP]";
            dummyTask.ShortName = "[303I]-Based [306IP]";
            dummyTask.SolvinorTaskID = "3008";
            // URL stays empty, so UpdateTask leaves any URL attribute alone.
            return UpdaterUtil.UpdateTask(ConfigDocument, "e4e01a8a-5e0c-429e-8b78-5e7b76fece8f", dummyTask);
        }

        private bool UpdatePJTasks()
        {
            // Removes the whole element that encloses the TaskInfo with this ID, not just the
            // TaskInfo itself.
            return UpdaterUtil.DeleteTask(ConfigDocument, "ef1c24e1-f941-4635-b1be-dfc3ef81186f");
        }
        private bool UpdateWebLinkTasks()
        {
            bool updated = false;
            updated |= UpdaterUtil.UpdateUrl(ConfigDocument, "http://www.solvinor.com/company/media/press_releases/index.htm", "http://www.vendor.example/company/media/press_releases/", string.Empty);
            updated |= UpdaterUtil.UpdateUrl(ConfigDocument, "http://www.solvinor.com/service/index.htm", "http://www.vendor.example/service/", string.Empty);
            // Both login URLs map to the portal and rename the task to Support Portal, while the
            // first two calls pass an empty name, so those tasks keep their names.
            updated |= UpdaterUtil.UpdateUrl(ConfigDocument, "http://www.solvinor.com/login/index.htm", "http://portal.vendor.example", "Support Portal");
            updated |= UpdaterUtil.UpdateUrl(ConfigDocument, "http://www.solvinor.com/login/", "http://portal.vendor.example", "Support Portal");

            return updated;
        }
        private bool UpdateCrystalTasks()
        {
            // tsShellReportWindow is one of the assemblies that CodebaseUpdater gives a shared
            // Codebase.
            return UpdaterUtil.UpdateAssembly(ConfigDocument, "tsShellTasks", "Sage.UI.AppShell.CrystalReportTask", "tsShellReportWindow");
        }
    }
}
