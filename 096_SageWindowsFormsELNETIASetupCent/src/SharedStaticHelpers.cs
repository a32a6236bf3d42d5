/*
 * Gives Setup Central screens shared ways to work with the shell and services held in a
 * WorkingSet. Tasks and help pages are launched by building an EXECUTE_TASK message descriptor and
 * sending its XML on the shell's local message board. The task XML can first be rewritten so that
 * the setup warning is suppressed. Other helpers cache a ServiceProxy and a ReportTaskRetriever in
 * the working set on first use, query the data-folder configuration service, read and write
 * data-folder settings, build help-file URLs that carry the shell instance ID, and toggle the
 * interface-warnings value in the current user's registry. Most helpers quietly do nothing, or
 * return a default, when the working set lacks the value they need.
 */
using System;
using System.IO;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml;

using Microsoft.Win32;

using Sage.AOF;
using Sage.Data.ELNETIA;
using Sage.Data.ELNETIA.Interfaces;
using Sage.Data.ELNETIA.Connect;
using Sage.Messaging;
using Sage.UI.AppShell;
using Sage.Windows.Forms.ELNETIA.Shared;
using Sage.Business.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
    /// <summary>
    /// String keys for values stored in a WorkingSet. Only AccountingConnectionKey is read in this
    /// file, by GetAccountingConnection; the other helpers look up the literal "AppShell" rather
    /// than AppShellKey.
    /// </summary>
    public sealed class SharedWorkingSetKeys
    {
        public const string AppShellKey                                   = "AppShell";
        public const string ChecklistTaskLauncher                         = "ChecklistTaskLauncher";
        public const string AccountingConnectionKey                       = "AccountingConnection";
    }

    /// <summary>
    /// Launches Required Information Checklist web pages, hosted in tabs
    /// </summary>
    public class ChecklistTaskLauncher : IDisposable
    {
        #region Fields
        /// <summary>
        /// Shell whose local message board receives the EXECUTE_TASK messages; while it is null,
        /// LaunchPage sends nothing.
        /// </summary>
        Sage.UI.AppShell.IAppShell _appShell = null;
        ConfigurationService _config = new ConfigurationService();
        /// <summary>
        /// Supplies the ChecklistPageURL and DesktopWebLink format strings used by LaunchPage, and
        /// is released in Dispose(true).
        /// </summary>
        SetupCentralResources _resources = new SetupCentralResources();
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the ChecklistTaskLauncher
        /// </summary>
        /// <param name="appShell"></param>
        public ChecklistTaskLauncher(IAppShell appShell)
        {
            _appShell = appShell;
        }

        /// <summary>
        /// Releases resources before garbage collection
        /// </summary>
        ~ChecklistTaskLauncher()
        {
            // The finalizer passes false, so the resources object is not touched during
            // finalization.
            Dispose(false);
        }
        #endregion

        #region Public functions
        /// <summary>
        /// Launches a Required Information Checklist web page, hosted in a tab, for the given task ID
        /// </summary>
        /// <param name="strTaskId"></param>
        public void LaunchChecklist(string strTaskId)
        {
            // An unknown task ID gives a null node, and then nothing is launched.
            XmlNode taskNode = _config.GetTaskConfiguration(strTaskId);
            if (taskNode != null)
            {
                XmlNodeReader reader = new XmlNodeReader(taskNode);
                // MoveToContent positions the reader on the task element, so that the indexer
                // below reads that element's attributes.
                reader.MoveToContent();

                // Only a present, non-empty Checklist attribute leads to a page. The tab title is
                // the Title attribute plus " Required Information"; for example, Title "Payroll"
                // gives "Payroll Required Information".
                if (reader["Checklist"] != null && reader["Checklist"].Length > 0)
                {
                    LaunchPage(reader["Checklist"], reader["Title"] + " Required Information");
                }
            }
        }

        /// <summary>
        /// Launches the specified page(page name should be without the .htm) as a web page,
        /// hosted in a tab with the specified title.
        /// </summary>
        /// <param name="strPage"></param>
        /// <param name="strTitle"></param>
        public void LaunchPage(string strPage, string strTitle)
        {
            // strPage must not be null because its Length is read; an empty page name sends no
            // message.
            if (_appShell != null && strPage.Length > 0)
            {
                string strHtml = Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, SharedStaticHelpers.SETUPCENTRALGENERALCHM);
                // The ChecklistPageURL resource is a format string that receives the help file
                // path as {0} and the page name as {1}.
                string webURL = String.Format(_resources.GetString("ChecklistPageURL"), strHtml, strPage);
                string webText = _resources.GetString("DesktopWebLink");
                //launch the webpage
                IMessageTypeDescriptor messageType = new MessageTypeDescriptor(tsAppShellMessages.EXECUTE_TASK);
                // The DesktopWebLink format receives the page name, URL and title as {0}, {1} and
                // {2}; the result becomes the extended XML of the execute-task message.
                messageType.ExtendedXml = String.Format(webText, strPage, webURL, strTitle);
                _appShell.LocalMessageBoard.SendMessage(messageType.Xml, null);
            }
        }

        /// <summary>
        /// This function is mandated by the IDisposable interface.
        /// It handles the deterministic disposal of the resource manager.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After explicit disposal the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Private functions
        /// <summary>
        /// Only the disposing path releases the resources object.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing && _resources != null)
            {
                _resources.Dispose();
            }
        }
        #endregion
    }

    public sealed class SharedStaticHelpers
    {
        public const string SETUPCENTRALGENERALCHM = "SetupCentralGeneralInfo.chm";
        /// <summary>
        /// Registry path template under the current user; {0} is replaced by an application
        /// abbreviation.
        /// </summary>
        public const string SOLVINORREGISTRYKEY = @"Software\Solvinor\{0}";
        public const string INTERFACEWARNINGSREGKEY = "InterfaceWarnings";

        #region Invoke Provider Task
        /// <summary>
        /// Sends an EXECUTE_TASK message for a task. With bSupressWarning, the task XML is fetched
        /// from the provider file and marked to suppress the setup warning; otherwise sTaskID
        /// itself is sent as the extended XML. Nothing is sent when the working set holds no shell.
        /// </summary>
        public static void InvokeProviderTask(WorkingSet wSet, string sProviderFile, string sTaskID, bool bSupressWarning)
        {
            IAppShell appShell = (IAppShell)wSet.GetValue("AppShell");

            if ( appShell != null )
            {
                IMessageTypeDescriptor messageType = new MessageTypeDescriptor("EXECUTE_TASK");
                messageType.ExtendedXml = bSupressWarning
                    ? AppendSupressSetupWarningInfo(wSet, sProviderFile, sTaskID)
                    : sTaskID;
                appShell.LocalMessageBoard.SendMessage(messageType.Xml, null);
            }
        }

        /// <summary>
        /// Works like InvokeProviderTask but takes full task XML. The null provider file makes
        /// AppendSupressSetupWarningInfo parse sTaskXml directly instead of looking it up.
        /// </summary>
        public static void InvokeTaskFromXml(WorkingSet wSet, string sTaskXml, bool bSupressWarning)
        {
            IAppShell appShell = (IAppShell)wSet.GetValue("AppShell");

            if ( appShell != null )
            {
                IMessageTypeDescriptor messageType = new MessageTypeDescriptor("EXECUTE_TASK");
                messageType.ExtendedXml = bSupressWarning
                    ? AppendSupressSetupWarningInfo(wSet, null, sTaskXml)
                    : sTaskXml;
                appShell.LocalMessageBoard.SendMessage(messageType.Xml, null);
            }
        }

        /// <summary>
        /// Finds task XML by key through a ReportTaskRetriever cached in the working set. The first
        /// call creates the retriever from the "ReportTasksXmlFile" path and stores it, and later
        /// calls reuse it. The result is null when neither the retriever nor the file path is in
        /// the working set.
        /// </summary>
        public static string GetTaskXML(WorkingSet wSet, string sTaskKey)
        {
            ReportTaskRetriever retriever = null;

            // Store it in the wSet
            if ( !wSet.Contains("ReportTaskRetrieverObject") )
            {
                if ( wSet.Contains("ReportTasksXmlFile") )
                {
                    string reportTaskXmlPath = (string)wSet.GetValue("ReportTasksXmlFile");
                    retriever = new ReportTaskRetriever(reportTaskXmlPath);
                    wSet.SetValue("ReportTaskRetrieverObject", retriever);
                }
            }
            else
            {
                // The as cast yields null if a value of another type is stored under this key,
                // which leads to the null return below.
                retriever = wSet.GetValue("ReportTaskRetrieverObject") as ReportTaskRetriever;
            }

            if (retriever != null)
            {
                return retriever.GetTaskXml(sTaskKey);
            }

            return null;
        }

        /// <summary>
        /// Parses task XML and returns the ID attribute of the first TaskInfo element anywhere in
        /// the document, keeping the initial value when there is no TaskInfo. Malformed XML throws
        /// from LoadXml.
        /// </summary>
        public static string GetTaskID(string strTaskXml)
        {
            string strId = "";
            XmlDocument taskInfoXmlDocument = new XmlDocument();
            taskInfoXmlDocument.LoadXml(strTaskXml);
            XmlNode taskInfoNode = taskInfoXmlDocument.SelectSingleNode("//TaskInfo");
            if (taskInfoNode != null)
            {
                XmlNodeReader reader = new XmlNodeReader(taskInfoNode);
                reader.MoveToContent();
                // If TaskInfo exists but has no ID attribute, the reader's indexer returns null,
                // and that null is returned.
                strId = reader["ID"];
            }
            return strId;
        }

        /// <summary>
        /// Builds the task through a factory bound to the shell, and allows launching only when the
        /// task is both visible and enabled. The result is false when there is no shell.
        /// </summary>
        public static bool CanLaunchTask(WorkingSet wSet, string sTaskXml)
        {
            IAppShell appShell = (IAppShell)wSet.GetValue("AppShell");

            if( appShell != null )
            {
                TaskReferenceFactory factory = new TaskReferenceFactory();
                factory.Initialize(appShell);

                ITask task = factory.CreateTask(sTaskXml);

                return task.Visible && task.Enabled;
            }
            
            return false;
        }

        /// <summary>
        /// Returns task XML whose TaskInfo has CallContext set to "SuppressSetupWarning" and
        /// Reinitialize set to "true". Either attribute is added when absent and overwritten when
        /// present.
        /// </summary>
        public static string AppendSupressSetupWarningInfo(WorkingSet wSet, string sProviderFile, string sTask)
        {
            IAppShell appShell = (IAppShell) wSet.GetValue("AppShell");
            XmlDocument doc = new XmlDocument();
            
            if (appShell != null)
            {
                TaskReferenceFactory factory = new TaskReferenceFactory();
                factory.Initialize(appShell);

                // With a provider file, the XML is looked up through the factory under a fixed
                // product name; without one, sTask is taken as the XML itself.
                string sTaskXml = sProviderFile != null
                    ? factory.GetTaskXml("Sage 300 Construction and Real Estate", sProviderFile, sTask)
                    : sTask;
                
                doc.LoadXml(sTaskXml);

                // The path is relative to the document, so TaskInfo must be a direct child of a
                // root TaskElement. Any other shape is returned unchanged.
                XmlNode node = doc.SelectSingleNode("TaskElement/TaskInfo");
                if ( node != null )
                {
                    XmlAttribute attr = node.Attributes["CallContext"];
                    if ( attr == null )
                    {
                        attr = doc.CreateAttribute("CallContext");
                        node.Attributes.Append(attr);
                    }

                    attr.Value = "SuppressSetupWarning";

                    XmlAttribute attr1 = node.Attributes["Reinitialize"];
                    if (attr1 == null)
                    {
                        attr1 = doc.CreateAttribute("Reinitialize");
                        node.Attributes.Append(attr1);
                    }

                    attr1.Value = "true";

                }
            }

            // Without a shell nothing is loaded, so the output is the OuterXml of a document with
            // no content.
            return doc.OuterXml;
        }
        #endregion

        /// <summary>
        /// Asks the data-folder configuration service whether the application with this
        /// abbreviation is installed. A null working set gives false.
        /// </summary>
        public static bool ApplicationInstalled(WorkingSet wSet, string sAbbreviation)
        {
            bool isInstalled = false;

            if ( wSet != null )
            {
                ServiceProxy proxy = null;

                // Reuses a proxy cached in the working set, or creates one from the current
                // accounting connection info and caches it. FileExists relies on that cached
                // proxy.
                if ( wSet.Contains("ServiceProxy") )
                {
                    proxy = wSet.GetValue("ServiceProxy") as ServiceProxy;
                }
                else
                {
                    proxy = new ServiceProxy(CurrentConnectionInfo.GetAccountingInfo());
                    wSet.SetValue("ServiceProxy", proxy);
                }

                if ( proxy != null )
                {
                    Hashtable param = new Hashtable();
                    param["@abbr"] = sAbbreviation;

                    string[] methodNames = new string[1];
                    methodNames[0] = "ApplicationInstalled";

                    Hashtable result = proxy.ExecuteAndReturn("DataFolderConfigurationService:ApplicationInstalled", param, methodNames);
                    // The service result is converted to a number, and only 1 counts as installed;
                    // for example, 1 gives true and 0 gives false.
                    isInstalled = (1 == Convert.ToInt16(result[methodNames[0]]));
                }
            }

            return isInstalled;
        }

        /// <summary>
        /// Checks for a file through the service, but only with a proxy already cached under
        /// "ServiceProxy", for example by ApplicationInstalled; otherwise the result is false.
        /// </summary>
        public static bool FileExists(WorkingSet ws, string sFileName, string sExtension)
        {
            if ( ws != null && ws.Contains("ServiceProxy") )
            {
                ServiceProxy proxy = (ServiceProxy)ws.GetValue("ServiceProxy");

                  if ( proxy != null )
                {
                    Hashtable param = new Hashtable();
                    param.Add("@filename", sFileName);
                    param.Add("@extension", sExtension);

                    string[] methodNames = new string[1];
                      methodNames[0] = "FileExists";

                      Hashtable result = proxy.ExecuteAndReturn("DataFolderConfigurationService:FileExists", param, new string[]{ "FileExists" });
                    // Only a result entry equal to boolean true counts as the file existing.
                    return result[methodNames[0]].Equals(true);
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the connection info stored under AccountingConnectionKey, or null when none is
        /// stored; workingSet itself must not be null.
        /// </summary>
        public static AccountingConnectionInfo GetAccountingConnection(WorkingSet workingSet)
        {
            AccountingConnectionInfo cnInfo = null;
            if (workingSet.Contains(SharedWorkingSetKeys.AccountingConnectionKey))
            {
                cnInfo = (AccountingConnectionInfo)workingSet.GetValue(SharedWorkingSetKeys.AccountingConnectionKey);
            }
            return cnInfo;
        }

        /// <summary>
        /// Resets the cache-coherency state of each pooled connection whose transactional object
        /// supports it.
        /// </summary>
        public static void FlushAllAccountingConnections()
        {
            foreach (IDbConnection connection in ConnectionPool.GetConnections())
            {
                try
                {
                    // Each pooled connection is cast to tsDbConnection. Any exception here,
                    // including a failed cast, is swallowed, so one connection cannot stop the
                    // loop over the rest.
                    if (((tsDbConnection)connection).Transactional is ICacheCoherencyControl)
                    {
                        ((ICacheCoherencyControl)((tsDbConnection)connection).Transactional).Reset();
                    }
                }
                catch (Exception)
                {
                    //Ignore any errors here....
                }
            }
        }
        #region Config service wrappers
        /// <summary>
        /// Reads a string from the data-folder settings store of the ConfigurationService held in
        /// the working set. When that service is absent, the initial value is returned.
        /// </summary>
        public static string GetConfigurationString(WorkingSet ws, string sPath, string sKey)
        {
            string sVal = "";
            if ( ws != null && ws.Contains("ConfigurationService") )
            {
                ConfigurationService config = (ConfigurationService)ws.GetValue("ConfigurationService");
                sVal = config.DataFolderSettings.DataStore.GetValue(sPath, sKey);
            }

            return sVal;
        }

        /// <summary>
        /// Writes to the same store; without a ConfigurationService in the working set, nothing is
        /// written.
        /// </summary>
        public static void SetConfigurationString(WorkingSet ws, string sPath, string sKey, string sValue)
        {
            if ( ws != null && ws.Contains("ConfigurationService") )
            {
                ConfigurationService config = (ConfigurationService)ws.GetValue("ConfigurationService");
                config.DataFolderSettings.DataStore.SetValue(sPath, sKey, sValue);
            }
        }

        /// <summary>
        /// Boolean read from the data-folder settings store; it defaults to false when no
        /// ConfigurationService is present.
        /// </summary>
        public static bool GetConfigurationBoolean(WorkingSet ws, string sPath, string sKey)
        {
            bool bVal = false;
            if ( ws != null && ws.Contains("ConfigurationService") )
            {
                ConfigurationService config = (ConfigurationService)ws.GetValue("ConfigurationService");
                 bVal = config.DataFolderSettings.DataStore.GetBooleanValue(sPath, sKey);
            }

            return bVal;
        }

        /// <summary>
        /// Boolean counterpart of SetConfigurationString, with the same silent no-op when the
        /// service is absent.
        /// </summary>
        public static void SetConfigurationBoolean(WorkingSet ws, string sPath, string sKey, bool bValue)
        {
            if ( ws != null && ws.Contains("ConfigurationService") )
            {
                ConfigurationService config = (ConfigurationService)ws.GetValue("ConfigurationService");
                config.DataFolderSettings.DataStore.SetValue(sPath, sKey, bValue);
            }
        }
        #endregion

        #region PathName services
        /// <summary>
        /// Returns the url to a web page(aspx mainly) from within the given chm file, config file based
        /// </summary>
        /// <param name="wSet"></param>
        /// <param name="sChmFileName"></param>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        public static string GetPathFromChm(WorkingSet wSet, string sChmFileName, string sFileName)
        {
            // The instance ID is null when the working set holds no shell, and String.Format then
            // writes nothing in its place.
            string instanceID = GetAppShellInstanceID(wSet);

            string pathName = null;
            // Builds an mk:@MSITStore URL to the proxy page inside the given help file in the
            // supporting-files folder, with the shell instance ID and target page in the fragment.
            // For example, "A.chm", ID "7" and "P.aspx" give
            // mk:@MSITStore:<folder>\A.chm::/CustomDescriptionProxy.htm#APPSHELLINSTANCEID=7#PageName=P.aspx.
            pathName = String.Format("mk:@MSITStore:{0}\\{1}::/CustomDescriptionProxy.htm#APPSHELLINSTANCEID={2}#PageName={3}",
                                             ConfigurationService.SetupCentralSupportingFilesFolder, sChmFileName, instanceID, sFileName);
            return pathName;
        }

        /// <summary>
        /// Returns the url to a web page(aspx mainly) without the path from within the dotchm file, config file based
        /// </summary>
        /// <param name="wSet"></param>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        public static string GetPageUrlWithoutPath(WorkingSet wSet, string sFileName)
        {
            string instanceID = GetAppShellInstanceID(wSet);

            string pathName = null;
            // Same fragment as GetPathFromChm but relative, so it resolves against whichever help
            // file the caller is already in.
            pathName = String.Format("CustomDescriptionProxy.htm#APPSHELLINSTANCEID={0}#PageName={1}", instanceID, sFileName);
            return pathName;
        }

        /// <summary>
        /// Returns the AppShell's instance ID or NULL if the AppShell object does not exist in the work space
        /// </summary>
        /// <param name="wSet"></param>
        /// <returns>The InstanceID or NULL</returns>
        public static string GetAppShellInstanceID(WorkingSet wSet)
        {
            // wSet must not be null; null is returned when the key is missing or holds null.
            if ( wSet.Contains("AppShell") )
            {
                IAppShell appShell = (IAppShell)wSet.GetValue("AppShell");

                if ( appShell != null )
                {
                    return appShell.ID;
                }
            }

            return null;
        }
        #endregion

        #region Interface Warnings
        /// <summary>
        /// Disables the Interface Warnings option in the user's registry.
        /// </summary>
        /// <param name="sAppAbbr"></param>
        /// <returns>The original value of the option</returns>
        public static string DisableInterfaceWarning(string sAppAbbr)
        {
            // This default is returned when the option has no value yet, so a later restore writes
            // "NO".
            string value = "NO";

            // The key is created when missing. Abbreviation X opens Software\Solvinor\X under the
            // current user.
            RegistryKey key = Registry.CurrentUser.CreateSubKey( string.Format(SOLVINORREGISTRYKEY, sAppAbbr) );
            if (key != null)
            {
                if (key.GetValue(INTERFACEWARNINGSREGKEY) != null)
                    value = (string)key.GetValue(INTERFACEWARNINGSREGKEY);

                // The option is forced to "YES" whatever it was before. The returned earlier value
                // is meant to be passed to RestoreInterfaceWarningOption afterwards.
                key.SetValue(INTERFACEWARNINGSREGKEY, "YES");
                key.Close();
            }
            return value;
        }

        /// <summary>
        /// Resets Interface Warnings option in the user's registry to the specified value.
        /// </summary>
        /// <param name="sAppAbbr"></param>
        /// <param name="sOriginalValue"></param>
        public static void RestoreInterfaceWarningOption(string sAppAbbr, string sOriginalValue)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(string.Format(SOLVINORREGISTRYKEY, sAppAbbr));
            if (key != null)
            {
                // sOriginalValue would normally be the value returned by DisableInterfaceWarning;
                // the key is recreated if it has been removed in the meantime.
                key.SetValue(INTERFACEWARNINGSREGKEY, sOriginalValue);
                key.Close();
            }
        }
        #endregion
    }

    /// <summary>
    /// WelcomePage constants.
    /// </summary>
    internal class WelcomePagesConstants
    {
        // Name of the instantiated WizardComponent in the network.
        internal const string WizardComponent = "WizardComponent";

        // Keys to WorkingSet variables.
        internal const string ConfigurationCheckPageProperties = "ConfigurationCheckPageProperties";
        internal const string ConfigurationCheck_CanContinue = "ConfigurationCheck_CanContinue";
        internal const string ConfigurationCheckInstructions = "ConfigurationCheckInstructions";
        internal const string ConfigurationCheckWarningErrorText = "ConfigurationCheckWarningErrorText";
        internal const string ConfigurationCheckWarnings = "ConfigurationCheckWarnings";
        internal const string ConfigurationCheckSortedWarningKeys = "ConfigurationCheckSortedWarningKeys";

        /// <summary>
        /// The private constructor prevents instances, so the class only serves its constants.
        /// </summary>
        private WelcomePagesConstants()
        {
        }
    }
}
