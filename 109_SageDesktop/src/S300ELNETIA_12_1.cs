/*
 * Removes four task entries, identified by TaskInfo ID, from a desktop configuration. Update
 * stores the raw XML, and the first access to ConfigDocument parses it once and keeps the
 * document, so a later Update on the same instance still works on the first parsed document. Each
 * ID is passed to UpdaterUtil.DeleteTask, which removes the element enclosing the matching
 * TaskInfo.
 */
using System.Xml;
using System.Collections.Generic;


namespace Sage.Desktop
{
    public class S300ELNETIA_12_1 : IConfigUpdateProvider
    {
        private XmlDocument _configDocument;

        private string ConfigXml
        {
            get { return _config; }
            set { _config = value; }
        }

        private XmlDocument ConfigDocument
        {
            get
            {
                if (_configDocument == null)
                {
                    _configDocument = new XmlDocument();
                    _configDocument.LoadXml(ConfigXml);
                }
                return _configDocument;
            }
        }

        private string _config = string.Empty;

        List<string> ListOfTasksToRemove = new List<string>();

        public S300ELNETIA_12_1()
        {
            ListOfTasksToRemove.Add("4870a67b-7574-4414-aa93-6f2062436d5b");
            ListOfTasksToRemove.Add("69658f2e-be46-4e94-a061-eb17b6b9f651");
            ListOfTasksToRemove.Add("0e104520-46f7-4c4e-aea7-60cae11ff97b");
            ListOfTasksToRemove.Add("c008f6f4-d340-463a-93ea-27bb4c711fb0");
        }

        private bool RemoveAPTasks()
        {
            bool updated = false;

            foreach (string taskid in ListOfTasksToRemove)
            {
                // The |= operator does not short-circuit, so every ID is processed and the result
                // is true if any of them matched.
                updated |= UpdaterUtil.DeleteTask(ConfigDocument, taskid);
            }
            return updated;
        }
        public bool Update(string configXml)
        {
            bool updated = false;

            ConfigXml = configXml;

            updated |= RemoveAPTasks();

            return updated;
        }

        public string UpdatedConfig
        {
            // Serializes the document whether or not anything was removed.
            get { return ConfigDocument.OuterXml; }
        }
    }
}
