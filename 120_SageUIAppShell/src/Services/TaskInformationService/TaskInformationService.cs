/*
 * Builds and serves the display names of task folders and tasks for the current company, and
 * persists them to a TaskInformation.xml file shared between processes. UpdateTaskInformation
 * holds an in-process lock and a machine-wide named mutex. Under them it reloads the file, copies
 * the document, drops the current company's entry, rebuilds it by walking the provider's task
 * tree, then publishes and saves the result. The getters and setters use ActiveDocument for the
 * session's company data folder without taking either lock, and they return empty strings until a
 * document exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using Sage.UI.AppShell.Interfaces;

namespace Sage.UI.AppShell.Services.TaskInformationService
{
    public class TaskInformationService : ITaskInformationService
    {
        /// <summary>
        /// Guards creation of the mutex and serializes UpdateTaskInformation within the process.
        /// UpdateTaskInformation reaches the mutex getter while already holding this lock, which
        /// works because lock is re-entrant on the same thread.
        /// </summary>
        static private readonly object _lock = new object();
        /// <summary>
        /// Shared by every instance in the process and created once by
        /// TaskInformationFileAccessMutex.
        /// </summary>
        private static Mutex _mutexTaskInformationFileAccessMutex = null;
        private ITaskProvider _iTaskProvider = null; 
        
        /// <summary>
        /// Both dependencies are required. The session service supplies the company data folder,
        /// and the shell supplies application info and the closing flag.
        /// </summary>
        public TaskInformationService(ICRESessionService iELNETIASessionService, IAppShell iAppShell )
        {
            if (iELNETIASessionService == null)
            {
                throw new ArgumentNullException("iELNETIASessionService");
            }
            if (iAppShell == null)
            {
                throw new ArgumentNullException("iAppShell");
            }

            ELNETIASessionService = iELNETIASessionService;
            this.AppShell= iAppShell; 
        }

        /// <summary>
        /// A static slot for a shared instance; the constructor does not assign it.
        /// </summary>
        public static ITaskInformationService GlobalInstance{ get; set; }

        private static String TaskInformationFileAccessMutexName
        {
            get
            {
                // The Global\ prefix makes the name visible across all sessions on the machine, so
                // processes in different sessions that open it share one mutex.
                return @"Global\Sage.UI.AppShell.Services.TaskInformationService_TaskInformationFileAccessMutexName";
            }
        }

        private static Mutex TaskInformationFileAccessMutex
        {
            get
            {
                lock (_lock)
                {
                    if (_mutexTaskInformationFileAccessMutex == null)
                    {
                        bool createdNew;
                        // Grants the well-known Everyone SID rights to wait on and release the
                        // mutex, so processes under other accounts can use the same named mutex.
                        var securitySettings = new System.Security.AccessControl.MutexSecurity();
                        securitySettings.AddAccessRule(new System.Security.AccessControl.MutexAccessRule(
                            new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null),
                            System.Security.AccessControl.MutexRights.Modify | System.Security.AccessControl.MutexRights.Synchronize,
                            System.Security.AccessControl.AccessControlType.Allow));
                        // initiallyOwned is false, so a caller still has to WaitOne before
                        // touching the file.
                        _mutexTaskInformationFileAccessMutex = new Mutex(false, @TaskInformationFileAccessMutexName, out createdNew, securitySettings);
                    }
                }
                return _mutexTaskInformationFileAccessMutex;
            }
        }

        private ICRESessionService ELNETIASessionService { get; set; }

        private IAppShell AppShell { get; set; }

        private String TaskInformationFilename
        {
            get
            {
                 return "TaskInformation.xml";
            }
        }

        private String FullTaskInformationFilename
        {
            get
            {
                // The same path serves both load and save.
                return Path.Combine(Sage.Configuration.Paths.MyDocumentsMINOVIOFolder, TaskInformationFilename);
            }
        }

        /// <summary>
        /// Document is what gets loaded and saved, while ActiveDocument is what the public getters
        /// and setters use. UpdateTaskInformation sets both to the same object, first the loaded
        /// one and then the rebuilt one.
        /// </summary>
        private TaskInformationDocument Document { get; set; }
        private TaskInformationDocument ActiveDocument { get; set; }

        private ITaskProvider TaskProvider
        {
            get
            {
                // Built on first access: the CatalogProviderInfo string is parsed as XML, the
                // first CatalogProvider element at any depth is used to create the provider, and
                // the provider is initialized with the shell. If parsing or creation throws,
                // _iTaskProvider stays null and the next access tries again.
                if(_iTaskProvider == null)
                {
                    string catalogProviderInfo = (string)this.AppShell.ApplicationInfo.GetPropertyValue("CatalogProviderInfo");
                    var xmlDoc = new System.Xml.XmlDocument();
                    xmlDoc.LoadXml(catalogProviderInfo);
                    System.Xml.XmlNode catalogProvider = xmlDoc.SelectSingleNode("//CatalogProvider");                  
                    _iTaskProvider = (ITaskProvider)Sage.Activation.TypeFactory.CreateObject(catalogProvider);
                    _iTaskProvider.Iniitialize(this.AppShell);
                 }
                return _iTaskProvider;
            }
        }

        public IEnumerable<ITaskFolder> TopLevelTaskFolders
        {
            get
            {
                // Yields at most one folder: the first ITaskFolder in the provider's Tasks,
                // skipping any non-folder elements before it. Enumeration is deferred, so
                // TaskProvider is touched only when a caller starts iterating.
                foreach (ITaskElement taskElement in TaskProvider.Tasks)
                {
                    bool bIsFolder = taskElement is ITaskFolder;

                    if (bIsFolder)
                    {
                        yield return taskElement as ITaskFolder;

                        break;
                    }
                }
            }
        }

        private void GetTaskInformation(ITaskFolder folderTopLevel, TaskInformationDocument document)
        {
            // Walks the tree depth first, writing each sub-folder's custom name and each task's
            // custom long and short names into document under the session's company data folder.
            ITaskElements subElements = folderTopLevel.SubElements;
            foreach (ITaskElement subElement in subElements)
            {
                // Stops the walk once the shell is closing. UpdateTaskInformation checks the same
                // flag before publishing.
                if (AppShell.IsClosing)
                {
                    break;
                }
                // Failures are caught per element, so one bad entry does not stop its siblings.
                // Names already written for it stay in document.
                try
                {
                    ITaskFolder subFolder = subElement as ITaskFolder;
                    // A TaskReference stands in for its ReferencedTask, so the referenced task's
                    // ID and names are recorded. The folder test runs first, and elements that are
                    // neither folders nor BaseTask are skipped.
                    BaseTask subTask = subElement is TaskReference ? (subElement as TaskReference).ReferencedTask as BaseTask : subElement as BaseTask;
                    if (subFolder != null)
                    {
                        document.SetTaskFolderName(ELNETIASessionService.CompanyDataFolder, subFolder.ID, subFolder.GetCustomName());
                        // The folder's own name is recorded before the walk descends into its
                        // children.
                        GetTaskInformation(subFolder, document);
                    }
                    else if (subTask != null)
                    {
                        document.SetTaskLongName(ELNETIASessionService.CompanyDataFolder, subTask.ID, subTask.GetCustomLongName());
                        document.SetTaskShortName(ELNETIASessionService.CompanyDataFolder, subTask.ID, subTask.GetCustomShortName());  
                    }
                }
                catch { }
            }
        }

        public void UpdateTaskInformation()
        {
            // The lock stops two threads in this process from rebuilding at once, and the named
            // mutex below does the same for other processes sharing the file.
            lock (_lock)
            {
                // Without a company data folder there is nothing to key entries by, so the call
                // does nothing.
                if (ELNETIASessionService != null && !string.IsNullOrEmpty(ELNETIASessionService.CompanyDataFolder))
                {
                    try
                    {
                        // Taken inside try so finally releases it. The load below then runs while
                        // no other process holding the mutex is writing the file.
                        TaskInformationFileAccessMutex.WaitOne();
                        try
                        {
                            // A missing or unreadable file is ignored, and Document then keeps
                            // whatever it held before, possibly null.
                            LoadTaskInformation();
                        }
                        catch { }

                        if (Document == null)
                        {
                            Document = new TaskInformationDocument();
                        }
                        // Readers see the loaded document while the rebuild below works on a copy.
                        ActiveDocument = Document;

                        // The copy shares the other companies' objects. Example: with entries for
                        // C:\A and C:\B and the session on C:\B, the copy keeps C:\A's object and
                        // gets a new C:\B built from the current tree, so Document's old C:\B
                        // entry is never edited.
                        TaskInformationDocument document = TaskInformationDocument.Clone(Document);

                        document.RemoveFolderForCompany(ELNETIASessionService.CompanyDataFolder);

                        ITaskFolder folderTopLevel = TopLevelTaskFolders.FirstOrDefault();
                        if (folderTopLevel != null)
                        {
                            GetTaskInformation(folderTopLevel, document);
                        }

                        // If the shell closes mid-walk, the rebuilt copy is dropped, and Document
                        // and the file stay as loaded.
                        if (!AppShell.IsClosing)
                        {
                            ActiveDocument = document;
                            Document = document;

                            try
                            {
                                // Save errors are swallowed; the rebuilt document is already
                                // published in memory either way.
                                SaveTaskInformation();
                            }
                            catch{}
                        }
                    }
                    finally
                    {
                        TaskInformationFileAccessMutex.ReleaseMutex();
                    }
                }
            }
        }

        public void SetTaskFolderName(string strTaskFolderID, string strName)
        {
            // Writes only to ActiveDocument in memory. The next UpdateTaskInformation reloads
            // Document and rebuilds this company's entry from the provider, so values set here are
            // replaced.
            if (ELNETIASessionService != null && !string.IsNullOrEmpty(ELNETIASessionService.CompanyDataFolder) && ActiveDocument != null)
            {
                ActiveDocument.SetTaskFolderName(ELNETIASessionService.CompanyDataFolder, strTaskFolderID, strName);
            }
        }

        public string GetTaskFolderName(string strTaskFolderID)
        {
            // Stays empty before the first update or when no company data folder is set.
            string strName = "";
            
            if (ELNETIASessionService != null && !string.IsNullOrEmpty(ELNETIASessionService.CompanyDataFolder) && ActiveDocument != null)
            {
                strName = ActiveDocument.GetTaskFolderName(ELNETIASessionService.CompanyDataFolder, strTaskFolderID);
            }
            return strName;
        }

        public void SetTaskLongName(string strTaskID, string strLongName)
        {
            if (ELNETIASessionService != null && !string.IsNullOrEmpty(ELNETIASessionService.CompanyDataFolder) && ActiveDocument != null)
            {
                ActiveDocument.SetTaskLongName(ELNETIASessionService.CompanyDataFolder, strTaskID, strLongName);
            }
        }

        public string GetTaskLongName(string strTaskID)
        {
            string strLongName = "";

            if (ELNETIASessionService != null && !string.IsNullOrEmpty(ELNETIASessionService.CompanyDataFolder) && ActiveDocument != null)
            {
                strLongName = ActiveDocument.GetTaskLongName(ELNETIASessionService.CompanyDataFolder, strTaskID);
            }
            return strLongName;
        }

        public void SetTaskShortName(string strTaskID, string strShortName)
        {
            if (ELNETIASessionService != null && !string.IsNullOrEmpty(ELNETIASessionService.CompanyDataFolder) && ActiveDocument != null)
            {
                ActiveDocument.SetTaskShortName(ELNETIASessionService.CompanyDataFolder, strTaskID, strShortName);
            }
        }

        public string GetTaskShortName(string strTaskID)
        {
            string strShortName = "";

            if (ELNETIASessionService != null && !string.IsNullOrEmpty(ELNETIASessionService.CompanyDataFolder) && ActiveDocument != null)
            {
                strShortName = ActiveDocument.GetTaskShortName(ELNETIASessionService.CompanyDataFolder, strTaskID);
            }
            return strShortName;
        }

        private void LoadTaskInformation()
        {
            // FileMode.Open throws FileNotFoundException when the file does not exist, and
            // UpdateTaskInformation swallows it. On success, Document is replaced outright.
            var ser =
                 new System.Runtime.Serialization.DataContractSerializer(typeof(TaskInformationDocument));

            using (System.IO.Stream writer =
               new System.IO.FileStream(FullTaskInformationFilename, System.IO.FileMode.Open))
            {
                Document = (TaskInformationDocument)ser.ReadObject(writer);
            }
        }

        private void SaveTaskInformation()
        {
            // Does nothing before a document exists. FileMode.Create overwrites any existing file,
            // and the only caller holds the named mutex while this runs.
            if (Document != null)
            {
                var ser =
                     new System.Runtime.Serialization.DataContractSerializer(typeof(TaskInformationDocument));

                // Create a FileStream to write with.
                using (System.IO.Stream writer =
                   new System.IO.FileStream(FullTaskInformationFilename, System.IO.FileMode.Create))
                {
                    // Serialize the object, and close the stream
                    ser.WriteObject(writer, Document);
                }
            }
        }
    }
}
