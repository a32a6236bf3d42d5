/*
 * Holds the display names of task folders and tasks, grouped by company data folder, in a form
 * DataContractSerializer can write and read. TaskInformationDocument keeps a list of
 * CompanyInformation entries matched on a normalized folder path, and each CompanyInformation maps
 * folder IDs and task IDs to their records in two dictionaries. Each public setter and getter
 * first resolves the company, creating it if absent, then looks up or creates the record by ID.
 * Getters return an empty string when the record is missing, but they still add an empty company
 * entry for an unknown folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sage.UI.AppShell.Services.TaskInformationService
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TaskInformationDocument
    {
        /// <summary>
        /// Starts with an empty list so the methods below can run on a new instance.
        /// </summary>
        public TaskInformationDocument()
        {
            Companies = new List<CompanyInformation>();   
        }

        //Clone the input document  
        public static TaskInformationDocument Clone(TaskInformationDocument docSource)
        {
            TaskInformationDocument document = new TaskInformationDocument();

            // Copies only the list: the new document holds the same CompanyInformation objects as
            // docSource, so editing an existing company through the copy also changes the source.
            // UpdateTaskInformation removes the current company from the copy and lets
            // GetOrCreateCompany build a fresh one, which leaves the source's entry untouched.
            foreach (CompanyInformation q in docSource.Companies)
            {
                document.Companies.Add(q);
            }

            return document;
        }

        public CompanyInformation GetCompany(string strCompanyDataFolder)
        {
            // Matching uses the normalized form, so "c:/data/co1/" and "C:\DATA\CO1" find the same
            // entry. The first match wins, and null is returned when none matches.
            string strNormalizedCompanyDataFolder = NormalizeDirectoryPath(strCompanyDataFolder); 

            CompanyInformation company = Companies.FirstOrDefault((c) => c.CompanyDataFolderPath == strNormalizedCompanyDataFolder);

            return company;
        }

        private CompanyInformation GetOrCreateCompany(string strCompanyDataFolder)
        {
            CompanyInformation company = GetCompany(strCompanyDataFolder);

            // The new entry stores the normalized path, which later GetCompany calls compare
            // against after normalizing their own argument.
            if (company == null)
            {
                company = new CompanyInformation();
                company.CompanyDataFolderPath = NormalizeDirectoryPath(strCompanyDataFolder); 

                Companies.Add(company);
            }

            return company;
        }

        public void RemoveFolderForCompany(string strCompanyDataFolder)
        {
            CompanyInformation company = GetCompany(strCompanyDataFolder);
            
            if (company != null)
            {
                Companies.Remove(company);
            }
        }

        public void SetTaskFolderName(string strCompanyDataFolder, string strTaskFolderID, string strName)
        {
            // Setters create both the company and the record on demand, so setting a name is
            // enough to add an entry.
            CompanyInformation company = GetOrCreateCompany(strCompanyDataFolder);

            TaskFolderInformation taskFolderInformation = company.GetOrCreateTaskFolderInformation(strTaskFolderID);

            taskFolderInformation.Name = strName;
        }

        public string GetTaskFolderName(string strCompanyDataFolder, string strTaskFolderID)
        {
            // Even this read adds an empty company entry for an unseen folder. Only the folder
            // record is looked up without being created, and a missing one yields an empty string.
            CompanyInformation company = GetOrCreateCompany(strCompanyDataFolder);

            TaskFolderInformation taskFolderInformation = company.GetTaskFolderInformation(strTaskFolderID);

            return (taskFolderInformation == null) ? "" : taskFolderInformation.Name;
        }

        public void SetTaskLongName(string strCompanyDataFolder, string strTaskID, string strLongName)
        {
            CompanyInformation company = GetOrCreateCompany(strCompanyDataFolder);

            TaskInformation taskInformation = company.GetOrCreateTaskInformation(strTaskID);

            taskInformation.LongName = strLongName;
        }

        public string GetTaskLongName(string strCompanyDataFolder, string strTaskID)
        {
            CompanyInformation company = GetOrCreateCompany(strCompanyDataFolder);

            TaskInformation taskInformation = company.GetTaskInformation(strTaskID);

            return (taskInformation == null) ? "" : taskInformation.LongName;
        }

        public void SetTaskShortName(string strCompanyDataFolder, string strTaskID, string strShortName)
        {
            CompanyInformation company = GetOrCreateCompany(strCompanyDataFolder);

            TaskInformation taskInformation = company.GetOrCreateTaskInformation(strTaskID);

            taskInformation.ShortName = strShortName;
        }

        public string GetTaskShortName(string strCompanyDataFolder, string strTaskID)
        {
            CompanyInformation company = GetOrCreateCompany(strCompanyDataFolder);

            // LongName and ShortName share one record, so a task whose long name was set but not
            // its short name returns null here, not an empty string.
            TaskInformation taskInformation = company.GetTaskInformation(strTaskID);

            return (taskInformation == null) ? "" : taskInformation.ShortName;
        }

        private static string NormalizeDirectoryPath(string strPath)
        {
            // Upper-cases, turns forward slashes into backslashes, then strips trailing
            // backslashes and surrounding whitespace. Example: "c:/data/co1/" becomes
            // "C:\DATA\CO1". A null path throws NullReferenceException.
            return strPath.ToUpper().Replace('/', '\\').TrimEnd('\\').Trim();
        }
    
        /// <summary>
        /// This is the only serialized member. DataContractSerializer does not run the constructor,
        /// so after loading, Companies is whatever the file held.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<CompanyInformation> Companies { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute()]
    public class TaskInformation
    {
        public TaskInformation()
        {
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LongName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ShortName { get; set; }

    }

    [System.Runtime.Serialization.DataContractAttribute()]
    public class CompanyInformation
    {
        public CompanyInformation()
        {
            TaskFolderInformationDictionary = new Dictionary<string, TaskFolderInformation>();
            TaskInformationDictionary = new Dictionary<string, TaskInformation>();
        }

        /// <summary>
        /// TaskInformationDocument writes this value in normalized form, since GetCompany compares
        /// it with a normalized argument.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CompanyDataFolderPath { get; set; }

        /// <summary>
        /// Keys are compared ordinally and case-sensitively, the Dictionary default, unlike the
        /// upper-cased company path.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dictionary<string, TaskFolderInformation> TaskFolderInformationDictionary  { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dictionary<string, TaskInformation> TaskInformationDictionary { get; set; }

        public TaskFolderInformation GetTaskFolderInformation(string strTaskFolderID)
        {
            // Returns null for an unknown ID. A null ID throws ArgumentNullException from the
            // dictionary.
            return (TaskFolderInformationDictionary.ContainsKey(strTaskFolderID)) ? TaskFolderInformationDictionary[strTaskFolderID] : null;
        }

        public TaskFolderInformation GetOrCreateTaskFolderInformation(string strTaskFolderID)
        {
            TaskFolderInformation taskFolderInformation = null;

            // A new ID gets a record whose ID matches its key, so repeated calls with the same ID
            // return the same object.
            if (TaskFolderInformationDictionary.ContainsKey(strTaskFolderID))
            {
                taskFolderInformation = TaskFolderInformationDictionary[strTaskFolderID];
            }
            else
            {
                taskFolderInformation = new TaskFolderInformation();
                taskFolderInformation.ID = strTaskFolderID;
                TaskFolderInformationDictionary[strTaskFolderID] = taskFolderInformation;
            }
            return taskFolderInformation;
        }

        public TaskInformation GetTaskInformation(string strTaskID)
        {
            return (TaskInformationDictionary.ContainsKey(strTaskID)) ? TaskInformationDictionary[strTaskID] : null;
        }

        public TaskInformation GetOrCreateTaskInformation(string strTaskID)
        {
            TaskInformation taskInformation = null;

            if (TaskInformationDictionary.ContainsKey(strTaskID))
            {
                taskInformation = TaskInformationDictionary[strTaskID];
            }
            else
            {
                taskInformation = new TaskInformation();
                taskInformation.ID = strTaskID;
                TaskInformationDictionary[strTaskID] = taskInformation;
            }
            return taskInformation;
        }
    }
}
