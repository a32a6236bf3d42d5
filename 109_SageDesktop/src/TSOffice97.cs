/*
 * Upgrades a set of tasks so that their processes can be cached and reused, and rebuilds the
 * file-exists policies. UpgradeInfo pairs a TaskInfo ID with the window strategy to apply. The
 * constructor fills the list, UpdatePJTasks turns each pair into a DummyTask with Reinitialize and
 * CacheProcess set, and UpdaterUtil.UpdateTaskToReuseProcess writes those values onto the matching
 * TaskInfo. Update then calls FileExistsPolicyUpdater.RemoveMultiplePolicies on the same lazily
 * parsed document, and UpdatedConfig serializes that document.
 */
using System.Xml;
using System.Collections.Generic;


namespace Sage.Desktop
{
    /// <summary>
    /// Holds an immutable pair of a task ID and a window strategy name.
    /// </summary>
    internal class UpgradeInfo
    {
        string taskID;
        string winStrategy;

        /// <summary>
        /// Because this constructor is private, code outside the class cannot create an instance
        /// without both values.
        /// </summary>
        private UpgradeInfo()
        {

        }

        public UpgradeInfo(string task, string strategy)
        {
            taskID = task;
            winStrategy = strategy;
        }

        public string TaskID
        {
            get { return taskID; }
        }

        public string WinStrategy
        {
            get { return winStrategy; }
        }
    }
    public class TSOffice97 : IConfigUpdateProvider
    {
        private XmlDocument _configDocument;
        private string _config = string.Empty;
        
        /// <summary>
        /// The order of entries does not matter, since each entry touches only the TaskInfo with
        /// its own ID. XPath compares IDs case-sensitively, so the mixed casing must match the
        /// configuration exactly.
        /// </summary>
        List<UpgradeInfo> UpdateWindowStrategyTaskList = new List<UpgradeInfo>();

        public TSOffice97() {
            // Windows Strategy Upgrade

            UpdateWindowStrategyTaskList.Add(new UpgradeInfo("ef585ee6-018d-47d9-a9e7-e4ac03ce04d3", "WSFramedModal"));

            UpdateWindowStrategyTaskList.Add(new UpgradeInfo("25ab2b82-4c64-4d89-9f31-1567798b0650", "WSFramedCCMDIChild"));

            UpdateWindowStrategyTaskList.Add(new UpgradeInfo("EA8829A0-269B-42b9-B805-A2D45CEC7CCE", "WSFramedCCMDIChild"));

            UpdateWindowStrategyTaskList.Add(new UpgradeInfo("FAD0097D-9B92-4476-AB5E-102A61E8B76B", "WSFramedCCMDIChild"));

            UpdateWindowStrategyTaskList.Add(new UpgradeInfo("29C32440-70F1-4403-8620-12E70A1C7E94", "WSFramedCCMDIChild"));

            UpdateWindowStrategyTaskList.Add(new UpgradeInfo("e4e9ed74-bbe0-4ae0-8f4a-67430a6e5450", "WSFramedCCMDIChild"));

            UpdateWindowStrategyTaskList.Add(new UpgradeInfo("ef1ed3a7-4c71-4369-887d-a5b422722402", "WSFramedCCMDIChild"));

            UpdateWindowStrategyTaskList.Add(new UpgradeInfo("632AF5B5-38B9-4674-9D52-01B364DE1E34", "WSFramedCCMDIChild"));

            UpdateWindowStrategyTaskList.Add(new UpgradeInfo("e9821796-7702-4078-9a0f-4be5cd0f4315", "WSFramedMDIChild"));

            UpdateWindowStrategyTaskList.Add(new UpgradeInfo("8ae01090-cedb-467b-8b5e-d73d083036a0", "WSFramedMDIChild"));

            UpdateWindowStrategyTaskList.Add(new UpgradeInfo("ec3f19e0-a2dc-42da-851d-c3678ce9eebe", "WSFramedMDIChild"));

            UpdateWindowStrategyTaskList.Add(new UpgradeInfo("524D3C8E-8770-4ca5-B2B5-E670DFF4760B", "WSFramedCCMDIChild"));

            UpdateWindowStrategyTaskList.Add(new UpgradeInfo("A4AF276F-2BCF-475f-9903-CE9817C71843", "WSFramedCCMDIChild"));

            UpdateWindowStrategyTaskList.Add(new UpgradeInfo("ea867fc0-92a6-4661-94d3-5b522c873b0c", "WSFramedCCMDIChild"));

            UpdateWindowStrategyTaskList.Add(new UpgradeInfo("91631d68-ca26-4be3-88e1-c8148db02301", "WSFramedCCMDIChild"));

            UpdateWindowStrategyTaskList.Add(new UpgradeInfo("20df23ec-2b07-49de-b405-85fb20a8236c", "WSFramedCCMDIChild"));

            UpdateWindowStrategyTaskList.Add(new UpgradeInfo("e2b4f71a-4d40-432f-a9a4-216d47efe213", "WSFramedCCMDIChild"));

            UpdateWindowStrategyTaskList.Add(new UpgradeInfo("ad1255f7-eb56-47d4-8c99-fb467d42cb4d", "WSFramedCCMDIChild"));

        }

        private string ConfigXml
        {
            get { return _config; }
            set { _config = value; }
        }

        private XmlDocument ConfigDocument
        {
            get {
                // The document is parsed once on first use, so a later Update on the same instance
                // keeps working on this document and not on the new string.
                if (_configDocument == null)
                {
                    _configDocument = new XmlDocument();
                    _configDocument.LoadXml(ConfigXml);
                }
                return _configDocument;         
            }
        }

        /// <summary>
        ///  Sets PJ BL tasks to Re-Init Policy so that process caching will work.
        ///  Sets Windows Strategy as required.           
        /// </summary>
        private bool UpdatePJTasks()
        {
            bool updated = false;

            // Task to be updated ..

            foreach (UpgradeInfo info in UpdateWindowStrategyTaskList)
            {
                // A fresh DummyTask is built for each entry; its names, SolvinorTaskID and URL
                // stay empty and are not read by UpdateTaskToReuseProcess.
                DummyTask task = new DummyTask();
                task.TaskID = info.TaskID;
                task.WindowStrategy = info.WinStrategy;
                task.Reinitialize = true;
                task.CacheProcess = true;
                // Returns true for an entry whenever its TaskInfo exists, even when the attributes
                // already held these values.
                updated |= UpdaterUtil.UpdateTaskToReuseProcess(ConfigDocument, task);
            }

            return updated;
        }

        public bool Update(string configXml)
        {
            bool updated = false;

            // This must be set before ConfigDocument is first read, because the document is parsed
            // from this string.
            ConfigXml = configXml;

            updated |= UpdatePJTasks();

            // RemoveMultiplePolicies returns true whenever it completes, so Update returns true on
            // every call that does not throw.
            updated |= FileExistsPolicyUpdater.RemoveMultiplePolicies(ConfigDocument);

            return updated;
        }

        public string UpdatedConfig
        {
            get { return ConfigDocument.OuterXml; }
        }
    }
}
