using System;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;

using Sage.Configuration;
using Sage.Activation;
using Sage.Diagnostics;


namespace Sage.UI.AppShell
{
    /// <summary>
    /// An implementation of the AppShell driven ITaskProvider interface that pulls XML task elements
    /// </summary>
    public class XmlTaskProvider : ITaskProvider
    {
        #region ITaskProvider Members

        public void Iniitialize(IAppShell appshell)
        {
            _appshell = appshell;
            // Tasks are loaded only here, so Tasks stays empty until this method runs.
            LoadTasks();
        }

        public ITaskElements Tasks { get { return _taskElements; } }

        #endregion

        #region Public Members

        public XmlTaskProvider()
        {
        }
        #endregion

        #region Private/Protected members

        /// <summary>
        /// Full path to the base tasks Folder.
        /// </summary>
        private string ApplicationExtensionsFolder
        {
            get
            {
                // The folder is joined with a backslash, so a config path of "C:\Cfg" gives
                // "C:\Cfg\Extensions".
                return $"{_appshell.ApplicationInfo.GetPropertyValue("VersionIndependentConfigPath")}\\Extensions";
            }
        }

        /// <summary>
        /// Iterates through the defined providers, hitting each provider's path pulling back all its XML tasks
        /// </summary>
        private void LoadTasks()
        {
            foreach(ProviderInfo p in Providers)
            {
                LoadTasksFromProvider (p);
            }
        }

        /// <summary>
        /// Loads the extension directory for all tasks and places them all in the temporary collection
        /// </summary>
        /// <param name="provider">The provider information.</param>
        private void LoadTasksFromProvider(ProviderInfo provider)
        {
            // A provider whose path does not exist is skipped entirely, and no element is added
            // for it.
            if (Directory.Exists (provider.Path))
            {
                IStatusBar sb = _appshell.StatusBar;
                string OldStatusBarText = sb.Text;
                bool updatingprogress = false;

                // Get the task files from the provider folder
                string[] taskFiles = Directory.GetFiles (provider.Path, "*.acx");

                // We only want to show activity on the status bar once although this could really be considered the presentation layer
                if (taskFiles.Length > 2)
                {
                    // Progress is shown only for three or more files. With two or fewer, the
                    // status bar text is never touched.
                    updatingprogress = true;
                    string progressText = string.Format(Strings.UpdatingFormat,
                        _appshell.ApplicationInfo.GetPropertyValue("CatalogName"));
                    sb.ShowProgress(progressText, 0, taskFiles.Length, 0, 1);
                }

                // If this is a reload then clear the existing temporary tasks.
                _temporaryTaskElements.Clear ();

                // A failure in one file is caught and logged, so the remaining files still load.
                // Progress advances even for a failed file, so the bar always ends at
                // taskFiles.Length.
                foreach(string taskFile in taskFiles)
                {
                    try
                    {
                        LoadTaskElementsFromFile(taskFile);
                    }
                    catch(Exception ex)
                    {
                        string message = string.Format(Strings.ErrorOccuredLoadingFileFoundProviderFolderFormat,
                                                        taskFile,
                                                        provider.Path,
                                                        ex.Message);

                        EventLogger.WriteMessage("Xml Task Provider", message, MessageType.Error);
                    }
                    if (updatingprogress) sb.IncrementProgress();
                }

                // The text is restored only when progress was shown, since otherwise it was never
                // changed.
                if (updatingprogress)
                    sb.Text = OldStatusBarText;

                // This runs even when no file loaded. A non-root provider with an empty or
                // all-failing folder still gets an empty folder element.
                AddProviderTaskElement(provider.FolderName);
            }
        }

        /// <summary>
        /// Adds a provider task element to the task elements based on temporary tasks that are loaded.
        /// </summary>
        /// <param name="folderName">Name of the folder.</param>
        private void AddProviderTaskElement(string folderName)
        {
            //if folder is root folder then just add the Items from temporary Task Elements
            if (folderName != (string)_appshell.ApplicationInfo.GetPropertyValue("Name"))
            {
                // Any provider not named after the application gets its own folder element, built
                // from the tasks just loaded.
                TaskProviderFolder taskFolder = new TaskProviderFolder(folderName, _temporaryTaskElements);
                taskFolder.Initialize(_appshell);
                _taskElements.Add(taskFolder);
            }
            else
            {
                foreach (ITaskElement taskElement in _temporaryTaskElements)
                {
                    _taskElements.Add(taskElement);
                }
            }
        }

        /// <summary>
        /// Gets the providers
        /// </summary>
        private ProviderInfo[] Providers
        {
            get
            {
                ProviderInfo[] result = null;
                // The keyed value set is rebuilt on every read of Providers, so it reflects the
                // current stored contents.
                IKeyedValues keyedValueSet = DataRegistry.CreateKeyedValueSet(DataScope.AllUsersApplicationData, ApplicationExtensionsFolder, "Extensions");

                IKeyValueSet[] taskProviderFolders = keyedValueSet.GetAllKeyValueSets("TaskProviders");
                // With no TaskProviders entries this returns an empty array instead of null, so
                // LoadTasks can iterate without a check.
                if (taskProviderFolders.Length != 0)
                {
                    result = new ProviderInfo[taskProviderFolders.Length];
                    for (int i = 0; i < taskProviderFolders.Length; i++)
                    {
                        string folderCategory = string.Empty;
                        // The same key indexes both TaskProviders and TaskCategories. The category
                        // is optional and stays empty when there is no matching entry.
                        if (keyedValueSet.Contains("TaskCategories", taskProviderFolders[i].Key))
                        {
                            folderCategory = keyedValueSet.GetValue("TaskCategories", taskProviderFolders[i].Key);
                        }
                        result[i] = new ProviderInfo(taskProviderFolders[i].Key, PathRegistrar.ResolveUrl(taskProviderFolders[i].Value), folderCategory);
                    }
                }
                else
                {
                    result = new ProviderInfo[0];
                }
                return result;
            }
        }

        /// <summary>
        /// This function opens the task's config file after decrypting it and parses out the
        /// task elements that it contains.
        /// </summary>
        /// <param name="taskFile"></param>
        private void LoadTaskElementsFromFile(string taskFile)
        {
            XmlDocument doc = new XmlDocument ();
            doc.Load(GetTaskStream(taskFile));

            // This matches the first TaskSource anywhere in the document, and only its direct
            // TaskElement children are read. A file without a TaskSource adds nothing.
            XmlNode taskSource = doc.SelectSingleNode("//TaskSource");

            if (taskSource != null)
            {
                XmlNodeList taskNodes = taskSource.SelectNodes ("child::TaskElement");

                foreach (XmlNode taskNode in taskNodes)
                {
                    // The elements are already shown elsewhere handling this ACX on a custom basis
                    if (taskNode.Attributes.GetNamedItem("NoAutoLoad") == null)
                    {
                        //get TaskElement object from TypeFactory
                        ITaskElement taskElement = (ITaskElement) TypeFactory.CreateObject(taskNode);

                        // Find the task information
                        XmlNode taskInfo = taskNode.SelectSingleNode ("child::TaskInfo");

                        // Add the task if we found some
                        if (taskInfo != null)
                        {
                            taskElement.InitializeFromXml(_appshell, taskInfo.OuterXml);

                            ITaskFolder folder = taskElement as ITaskFolder;

                            // Plain elements are always kept, but folder elements are kept only
                            // when Visible. An element with no TaskInfo child is created and then
                            // dropped.
                            if (folder == null || ((IListableTaskElement)folder).Visible)
                            {
                                _temporaryTaskElements.Add(taskElement);
                            }
                        }
                    }
                }
            }
        }

        public static Stream GetTaskStream(string taskFile)
        {
            byte[] data=ReadBytes(taskFile);
            // The .acx files are stored encrypted, so they must be decrypted before
            // XmlDocument.Load sees them. A wrong key or IV makes TransformFinalBlock throw, and
            // the caller then logs the file and skips it.
            data = Crypto(data, EncryptionAction.Decrypt);
            Stream stream = new System.IO.MemoryStream(data, 0, data.Length);
            return stream;
        }

        /// <summary>
        /// This function is used to read the bytes for a given file.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static byte[] ReadBytes(string path)
        {
            // The whole file is read into memory in one call, with its length cast to int.
            byte[] data=null;
            //create the file stream
            FileStream stream=new FileStream(path, FileMode.Open, FileAccess.Read);
            //create the binary reader
            BinaryReader reader=new BinaryReader(stream);
            //read all of the bytes
            data=reader.ReadBytes((int)stream.Length);
            //close the reader and the stream
            reader.Close();
            stream.Close();
            //return the data
            return data;
        }

        /// <summary>
        /// This function is used to decrypt/encrypt the byte data for a file.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        private static byte[] Crypto(byte[] data, EncryptionAction action)
        {
            byte[] result=null;
            // The key and IV of the provider files, as TaskReferenceFactory (tsShellTasks) reads them too.
            byte[] passwordBytes = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
            // This array is passed as the IV, not as a salt. DES needs exactly 8 bytes for both
            // the key and the IV, so any other length makes CreateEncryptor or CreateDecryptor
            // throw.
            byte[] saltBytes = { 0x5C, 0x10, 0x6F, 0xB4, 0x18, 0x40, 0xD8, 0xEE };

            DESCryptoServiceProvider provider=new DESCryptoServiceProvider();
            if (action==EncryptionAction.Encrypt)
                result=provider.CreateEncryptor(passwordBytes, saltBytes).TransformFinalBlock(data, 0, data.Length);
            else
                result=provider.CreateDecryptor(passwordBytes, saltBytes).TransformFinalBlock(data, 0, data.Length);

            return result;
        }

        #endregion

        #region Private enums

        /// <summary>
        /// Used for the Crypto method to determine what action to perform.
        /// </summary>
        private enum EncryptionAction
        {
            Encrypt,
            Decrypt
        }

        #endregion

        #region Private Fields

        private IAppShell _appshell;

        #endregion

        private readonly TaskElements _taskElements = new TaskElements();

        private readonly TaskElements _temporaryTaskElements = new TaskElements();
    }
}
