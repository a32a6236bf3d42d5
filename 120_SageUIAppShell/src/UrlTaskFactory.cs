using System;
using System.IO;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// Make a WebLinkTask from a .url file.
    /// </summary>
    public class UrlTaskFactory : TaskFactoryBase
    {
        /// <summary>
        /// Reads filei into memory, parses out URL.
        /// </summary>
        /// <param name="fileNameAndPath"></param>
        /// <returns></returns>
		public override ITask CreateTask(string fileNameAndPath) 
        {
            WebLinkTask task = null;

            using (TextReader tr = new StreamReader(fileNameAndPath))
            {
                // Returns null when no line starts with "url=" in any case.
                while (tr.Peek() != -1)
                {
                    string line = tr.ReadLine();
                    if (line.ToLower().StartsWith("url="))
                    {
                        string url = line.Remove(0, 4);
                        task = new WebLinkTask();
                        task.Initialize(_appshell, url);
                        break;
                    }
                }
            }
            
            return task;
		}
	}

    
}
