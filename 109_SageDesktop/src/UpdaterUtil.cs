/*
 * Holds the static XML edits shared by the updater classes. Each method builds an XPath from its
 * arguments, finds TaskInfo or Task elements at any depth, edits attributes or removes nodes in
 * place, and returns true if it matched something. UpdateNamespace instead works on the raw text
 * with a regular expression. Argument values are placed inside single-quoted XPath literals, so
 * they must not contain an apostrophe, and the private constructor leaves the static members as
 * the only way to use the class.
 */
using System;
using System.Xml;

namespace Sage.Desktop
{
    internal class UpdaterUtil
    {
        private UpdaterUtil(){}

        /// <summary>
        /// Overwrites names on every TaskInfo with the given ID; SolvinorTaskID and URL change
        /// only when non-empty and the attribute already exists.
        /// </summary>
        public static bool UpdateTask(XmlDocument doc, string taskID, DummyTask task)
        {
            bool updated = false;
            // Every TaskInfo with this ID is changed, not just the first one as in
            // UpdateTaskToReuseProcess.
            string xPath = string.Format("//TaskInfo[@ID='{0}']", taskID);
            XmlNodeList taskList = doc.SelectNodes(xPath);
            
            foreach(XmlNode nrwTask in taskList)
            {
                if(task.SolvinorTaskID != string.Empty && nrwTask.Attributes.GetNamedItem("SolvinorTaskID") != null)
                {
                    nrwTask.Attributes.GetNamedItem("SolvinorTaskID").Value = task.SolvinorTaskID;
                }
                if(task.URL != string.Empty && nrwTask.Attributes.GetNamedItem("URL") != null)
                {
                    nrwTask.Attributes["URL"].Value = task.URL;
                }
                // ShortName and LongName are always overwritten, even with empty strings, and each
                // matched TaskInfo must carry both attributes, or GetNamedItem returns null and
                // this line throws.
                nrwTask.Attributes.GetNamedItem("ShortName").Value = task.ShortName;
                nrwTask.Attributes.GetNamedItem("LongName").Value = task.LongName;
                //Update securityInfo node's FeatureId
                XmlNode nodeSecurityInfo = nrwTask.SelectSingleNode(string.Format(".//SecurityInfo"));
                if (nodeSecurityInfo != null && task.SolvinorTaskID != null)
                {
                    if (nodeSecurityInfo.Attributes.GetNamedItem("FeatureID") != null)
                    {
                        nodeSecurityInfo.Attributes.GetNamedItem("FeatureID").Value = task.SolvinorTaskID;
                    }
                }
                // The flag is set for every match, even when the values were already equal.
                updated = true;
            }

            return updated;
        }

        public static bool DeleteTask(XmlDocument doc, string taskID)
        {
            bool removed = false;
            // Find Task Info node
            string xPath = string.Format("//TaskInfo[@ID='{0}']", taskID);
            XmlNodeList taskList = doc.SelectNodes(xPath);
            foreach(XmlNode task in taskList)
            {
                // Delete the Parent Node
                XmlNode parent = task.ParentNode;
                if (parent != null)
                {
                    XmlNode parent2 = parent.ParentNode;
                    if (parent2 != null)
                    {
                        // Removing the parent also removes the TaskInfo and any siblings it has.
                        parent2.RemoveChild(parent);
                        removed = true;
                    }
                }
            }
            return removed;
        }
        /// <summary>
        /// Treats the text as a regular expression, so the dots in the namespace also match any
        /// character; "Type=\"Solvinor." also matches "Type=\"SolvinorX".
        /// </summary>
        public static bool UpdateNamespace(ref string docString, string oldNameSpace, string newNameSpace)
        {
            bool updated = false;
            // For example, an oldNameSpace of "Solvinor." gives the pattern Type="Solvinor. and
            // rewrites Type="Solvinor.Foo" to Type="Sage.Foo"; only double-quoted values with no
            // space around the equals sign match.
            string oldNSMatch = "Type=\"" + oldNameSpace;
            if (System.Text.RegularExpressions.Regex.IsMatch(docString, oldNSMatch))
            {
                string newNSRep = "Type=\"" + newNameSpace;

                // Replaces every occurrence and writes the new text back through the ref argument,
                // so the caller's string changes only when a match exists.
                docString = System.Text.RegularExpressions.Regex.Replace(docString, oldNSMatch, newNSRep);
                updated = true;
            }
            return updated;
        }
        public static bool UpdateUrl(XmlDocument doc, string oldUrl, string newUrl, string newName)
        {
            bool updated = false;
            string xPath = string.Format("//TaskInfo[@URL='{0}']", oldUrl);
            XmlNodeList taskList = doc.SelectNodes(xPath);
            foreach (XmlNode task in taskList)
            {
                // The XPath compares the whole URL exactly, and every task that has it is updated.
                task.Attributes["URL"].Value = newUrl;
                updated = true;

                // An empty name keeps the task's current ShortName and LongName.
                if(newName != string.Empty)
                {
                    task.Attributes["ShortName"].Value = newName;
                    task.Attributes["LongName"].Value = newName;
                }
            }
            return updated;
        }
        public static bool UpdateAssembly(XmlDocument doc, string oldAssembly, string oldType, string newAssembly)
        {
            bool updated = false;
            // Both predicates must hold, and only Assembly is changed, so the Type value stays the
            // same.
            string xPath = string.Format("//Task[@Assembly='{0}'][@Type='{1}']", oldAssembly, oldType);
            foreach (XmlNode task in doc.SelectNodes(xPath))
            {
                task.Attributes["Assembly"].Value = newAssembly;
                updated = true;
            }
            return updated;
        }

        public static bool UpdateTaskToReuseProcess(XmlDocument doc, DummyTask task)
        {
            bool updated = false;
            string xPath = string.Format("//TaskInfo[@ID='{0}']", task.TaskID);
            // Only the first TaskInfo with the ID is changed.
            XmlNode xmlTask = doc.SelectSingleNode(xPath);

            if (xmlTask != null)
            {
                // WindowStrategy is replaced only if the attribute already exists, and it is never
                // added.
                if (xmlTask.Attributes["WindowStrategy"] != null && !string.IsNullOrEmpty(task.WindowStrategy))
                {
                    xmlTask.Attributes["WindowStrategy"].Value = task.WindowStrategy;
                }

                if (xmlTask.Attributes["Reinitialize"] != null)
                {
                    // bool.ToString writes "True" or "False" with a capital letter, so for example
                    // Reinitialize = true stores Reinitialize="True".
                    xmlTask.Attributes["Reinitialize"].Value = task.Reinitialize.ToString();
                }
                else
                {
                    XmlAttribute xmlAttr = doc.CreateAttribute("Reinitialize");
                    xmlAttr.Value = task.Reinitialize.ToString();
                    xmlTask.Attributes.Append(xmlAttr);
                }

                if (xmlTask.Attributes["CacheProcess"] != null)
                {
                    xmlTask.Attributes["CacheProcess"].Value = task.CacheProcess.ToString();
                }
                else
                {
                    XmlAttribute xmlAttr = doc.CreateAttribute("CacheProcess");
                    xmlAttr.Value = task.CacheProcess.ToString();
                    xmlTask.Attributes.Append(xmlAttr);
                }

                // Returns true whenever the TaskInfo exists, whether or not any value differed.
                updated = true;
            }

            return updated;


        }
    }
}
