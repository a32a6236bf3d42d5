/*
 * Attaches a FileExistsPolicy TaskPolicy to the TaskInfo of each single-instance and
 * multi-instance task and points its FileSpec at that task's Application path. Update appends one
 * new policy per matching task on every call and creates the TaskPolicies container when needed,
 * so running it twice adds a second policy. RemoveMultiplePolicies first strips every existing
 * FileExistsPolicy in the document and then calls Update, which leaves one per qualifying task.
 * CreateFileExistsPolicy builds the detached policy subtree that Update attaches.
 */
using System;
using System.Xml;

namespace Sage.Desktop
{
    internal class FileExistsPolicyUpdater
    {
        public static bool Update(XmlDocument doc)
        {
            bool updated = false;
            string[] taskNames = new string[] {"Sage.ApplicationServices.UI.Desktop.SingleInstanceTask", 
                                                  "Sage.ApplicationServices.UI.Desktop.MultiInstanceTask"};
            foreach (string taskName in taskNames)
            {
                // Matches Task elements at any depth by their exact Type attribute, and tasks of
                // other types get no policy.
                XmlNodeList taskNodeList = doc.SelectNodes(String.Format("//Task[@Type='{0}']", taskName));
                foreach (XmlNode node in taskNodeList)
                {
                    XmlNode taskInfo = node.SelectSingleNode("child::TaskInfo");
                    if (taskInfo != null)
                    {
                        // If a TaskInfo has no Application attribute, the indexer returns null and
                        // this line throws.
                        string appPath = taskInfo.Attributes["Application"].Value;

                        XmlNode fileExists = taskInfo.SelectSingleNode("child::TaskPolicies");
                        if (fileExists == null)
                        {
                            fileExists = doc.CreateElement("TaskPolicies");
                            taskInfo.AppendChild(fileExists);
                        }
                        // The new policy is appended after any policies already present, including
                        // an earlier FileExistsPolicy.
                        fileExists.AppendChild(CreateFileExistsPolicy(doc, appPath));
                    
                        updated = true;
                    }
                }
            }
            return updated;
        }

        public static bool RemoveMultiplePolicies(XmlDocument doc)
        {
            bool updated = false;
            try
            {
                XmlNodeList fileExistss = doc.SelectNodes("//TaskPolicy[@Type='Sage.UI.AppShell.FileExistsPolicy']");
                // Removal runs from the last match back to the first, and the removed nodes may
                // sit under any task, not only the two types that Update handles.
                for (int i = fileExistss.Count - 1; i >= 0; i--)
                {
                    XmlNode fileExists = fileExistss[i];
                    XmlNode parent = fileExists.ParentNode;
                    if (parent != null)
                    {
                        parent.RemoveChild(fileExists);
                    }
                }
                // The result of Update is discarded, and the method returns true from the finally
                // block whenever no exception escapes.
                Update(doc);
            }
            finally
            {
                updated = true;    // to be ready for Exception, worse case.
            }
            return updated;
        }
        private static XmlNode CreateFileExistsPolicy(XmlDocument doc, string appPath)
        {
            // The Type value set here is the same one RemoveMultiplePolicies searches for, so the
            // policies this method builds are the ones it later strips.
            XmlNode policy = doc.CreateElement("TaskPolicy");
            XmlAttribute activationType = doc.CreateAttribute("ActivationType");
            XmlAttribute assemblyAttr = doc.CreateAttribute("Assembly");
            XmlAttribute typeAttr = doc.CreateAttribute("Type");
            XmlAttribute codebase = doc.CreateAttribute("Codebase");
            activationType.Value = "DOT_NET";
            assemblyAttr.Value = "tsShellTaskPolicies";
            typeAttr.Value = "Sage.UI.AppShell.FileExistsPolicy";
            codebase.Value = "[tspath://shared]";
            policy.Attributes.Append(activationType);
            policy.Attributes.Append(assemblyAttr);
            policy.Attributes.Append(typeAttr);
            policy.Attributes.Append(codebase);

            //Create PolicyInfo, FileExistsInfo Node
            XmlNode policyInfo = doc.CreateElement("PolicyInfo");
            policy.AppendChild(policyInfo);
            XmlNode fileExistsInfo = doc.CreateElement("FileExistsInfo");
            XmlAttribute fileSpecAttr = doc.CreateAttribute("FileSpec");
            fileSpecAttr.Value = appPath;
            fileExistsInfo.Attributes.Append(fileSpecAttr);
            policyInfo.AppendChild(fileExistsInfo);

            return policy;
        }
    }
}
