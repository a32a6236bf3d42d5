/*
 * Catalogues the log files to collect: each LogSet pairs a directory with a wildcard file pattern,
 * a display label, an optional subfolder name and an ExcludeDelete flag. The predefined sets are
 * static fields built once when the type initializes. That step reads the registry through
 * RegistryPaths and the temp folder at that moment, so a missing registry value makes every later
 * use of LogSet fail with a TypeInitializationException. DefaultLogs gathers the sets into a new
 * collection. Files and Exists query the disk on each access rather than caching results.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using static System.Environment;

namespace AdminUI.Models
{
    class LogSet
    {
        /// <summary>
        /// Builds a new collection on every call, so callers may add or remove entries without
        /// touching any shared list; the LogSet objects inside are the same static instances each
        /// time.
        /// </summary>
        internal static ICollection<LogSet> DefaultLogs
        {
            get
            {
                // The order here is the order callers see: service logs first, then the
                // replicators, then the install logs and their temp-folder variants.
                return new Collection<LogSet>
                {
                    DppApiLogs,
                    EventSourceLogs,
                    MobileDashboardLogs,
                    WebApiLogs,
                    
                    ReplicatorLogs,
                    
                    NexusReplicatorLogs,

                    //Install
                    InstallHistoryLog, InstallSage300ELNETIALog, ConfigurationHubLog, AcctClientTempLogs, AcctServerTempLogs, CheckInetConnectTempLogs,
                    InstallTempLogs, InstallSilentLogFile, PostCrystalUFLTempLogs, PostInstTempLogs, PostPSQL64InstallTempLogs,
                    PRChk_TempLogs, PreInstTempLogs, PreReqCheckerTempLogs, PreReqChkRefreshTempLogs, PreReqSuiteTempLogs,
                    PRInitTempLogs, PSQL_v12TempLogs, PSQLLMSInstTempLogs, RunAmyuniInstallTempLogs, SageEventLogCreationTempLogs,
                    SilentUnivTempLogs, StopServicesTempLogs, SuiteUpTasksTempLogs, ThatsAllTempLogs, SolvinorTempLogs, _SolvinorTempLogs,
                    TSAccountingTempLogs, TsCliTempLogs, TsSrvTempLogs, UnivConfigTempLogs, UniversalConfigIISTempLogs, PatchingMechanismTempLogs,
                    OC_SilentTempLogs, PostPSQLInstallTempLogs, PrePSQLInstallTempLogs, SilentAccountingInstallTempLogs,
                    SilentPostInstallConfigTempLogs, SilentPreInstallConfigTempLogs
                };
            }
        }

        /// <summary>
        /// Already environment-expanded by the constructor, and may still hold ..\ segments from
        /// Path.Combine, which the file system resolves when Files runs.
        /// </summary>
        public string FilePath { get; }
        /// <summary>
        /// Windows wildcard pattern applied to file names only; * spans any run of characters, and
        /// matching is case-insensitive on typical Windows volumes, so tsAccounting*.log also
        /// matches TsAccounting files.
        /// </summary>
        public string FileNamePattern { get; }
        /// <summary>
        /// Not unique: most temp install sets share the label Install Temp, so it cannot serve as a
        /// key.
        /// </summary>
        public string DisplayName { get; }
        /// <summary>
        /// Defaults to null; every predefined set supplies one except EventSourceLogs.
        /// </summary>
        public string ZippedSubFolder { get; }
        /// <summary>
        /// True for every install and temp install set, and false for the service and replicator
        /// logs.
        /// </summary>
        public bool ExcludeDelete { get; }

        public LogSet(string displayName, string directory, string fileNamePattern, string zippedSubFolder = null, bool excludeDelete = false)
        {
            DisplayName = displayName;
            // Only the directory is expanded; %NAME% tokens in the pattern stay literal, and
            // unknown variables are left as written.
            FilePath = ExpandEnvironmentVariables(directory);
            FileNamePattern = fileNamePattern;
            ZippedSubFolder = zippedSubFolder;
            ExcludeDelete = excludeDelete;
        }

        #region Default Logs

        /// <summary>
        /// Path.Combine keeps the ..\..\ segments as text, and they climb two levels from the
        /// application data folder, so an application data path of R\a\b leads to
        /// R\Mobile\MobileDashboard\logs. The *.* pattern takes every file in that folder but none
        /// in its subfolders.
        /// </summary>
        internal static readonly LogSet MobileDashboardLogs = new LogSet("Mobile Dashboard", Path.Combine(RegistryPaths.ApplicationDataDirectoryPath, @"..\..\Mobile\MobileDashboard\logs\"), "*.*", "Mobile Dashboards");
        /// <summary>
        /// Web API and Third Party API watch the same file name and differ only in folder, label
        /// and ZippedSubFolder.
        /// </summary>
        internal static readonly LogSet WebApiLogs = new LogSet("Web API", Path.Combine(RegistryPaths.ApplicationDataDirectoryPath, @"..\..\Mobile\WebAPI"), "SageListener.log", "Mobile Projects");
        internal static readonly LogSet DppApiLogs = new LogSet("Third Party API", Path.Combine(RegistryPaths.ApplicationDataDirectoryPath, @"..\..\Mobile\API"), "SageListener.log", "DPP APIs");
        /// <summary>
        /// Same shared directory as NexusReplicatorLogs; this fixed file name and the
        /// SQLReplicator*.log pattern do not overlap.
        /// </summary>
        internal static readonly LogSet EventSourceLogs = new LogSet("VelreLor Logging Service", RegistryPaths.SharedDirectoryPath, "ELNETIA300Infrastructure.log");
        /// <summary>
        /// Built from the public documents folder rather than the registry, so this entry does not
        /// depend on the Solvinor registry key.
        /// </summary>
        internal static readonly LogSet ReplicatorLogs = new LogSet("Replicator", Path.Combine(GetFolderPath(SpecialFolder.CommonDocuments), "GlobalSettings", "JalroBex"), "*.slg", "Replicator");
        internal static readonly LogSet NexusReplicatorLogs = new LogSet("Sage SQL Replicator", RegistryPaths.SharedDirectoryPath, "SQLReplicator*.log", "Sage SQL Replicator");

        // Install Logs
        internal static readonly LogSet InstallHistoryLog = new LogSet("Install History", Path.Combine(RegistryPaths.ApplicationDataDirectoryPath, @"..\..\"), "InstallHistory.log", @"Install", true);
        /// <summary>
        /// The wildcard picks up every file whose name starts with Sage300ELNETIA, not a single file.
        /// </summary>
        internal static readonly LogSet InstallSage300ELNETIALog = new LogSet("Install Sage 300 ELNETIA", Path.Combine(RegistryPaths.ApplicationDataDirectoryPath, @"..\..\"), "Sage300ELNETIA*.log", @"Install", true);
        /// <summary>
        /// Collects an XML status file rather than a .log, filed under the same Install subfolder
        /// as the install logs.
        /// </summary>
        internal static readonly LogSet ConfigurationHubLog = new LogSet("Configuration Hub", Path.Combine(RegistryPaths.ApplicationDataDirectoryPath, @"..\..\ELNETIA\ConfigurationWizard"), "ConfigurationTaskStatus.xml", @"Install", true);
        // Temp Install logs
        internal static readonly LogSet AcctClientTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "AcctClient*.log", @"Install", true);
        /// <summary>
        /// Path.GetTempPath() is read once at type initialization, so later changes to TEMP in this
        /// process are not seen; it is the temp folder of the account running this program.
        /// </summary>
        internal static readonly LogSet AcctServerTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "AcctServer*.log", @"Install", true);
        internal static readonly LogSet CheckInetConnectTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "CheckInetConnect*.log", @"Install", true);
        internal static readonly LogSet InstallTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "install.log", @"Install", true);
        /// <summary>
        /// Shares its base name with OC_SilentTempLogs; this entry takes the .txt file and that one
        /// takes the .log file.
        /// </summary>
        internal static readonly LogSet InstallSilentLogFile = new LogSet("Install Temp Silent Log File", Path.GetTempPath(), "OC_SilentLogFile.txt", @"Install", true);
        internal static readonly LogSet PostCrystalUFLTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "PostCrystalUFL*.log", @"Install", true);
        internal static readonly LogSet PostInstTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "PostInst*.log", @"Install", true);
        internal static readonly LogSet PostPSQL64InstallTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "PostPSQL64Install*.log", @"Install", true);
        internal static readonly LogSet PRChk_TempLogs = new LogSet("Install Temp", Path.GetTempPath(), "PRChk_*.log", @"Install", true);
        internal static readonly LogSet PreInstTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "PreInst*.log", @"Install", true);
        internal static readonly LogSet PreReqCheckerTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "PreReqChecker*.log", @"Install", true);
        internal static readonly LogSet PreReqChkRefreshTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "PreReqChkRefresh*.log", @"Install", true);
        internal static readonly LogSet PreReqSuiteTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "PreReqSuite*.log", @"Install", true);
        internal static readonly LogSet PRInitTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "PRInit*.log", @"Install", true);
        internal static readonly LogSet PSQL_v12TempLogs = new LogSet("Install Temp", Path.GetTempPath(), "PSQL_v12*.log", @"Install", true);
        internal static readonly LogSet PSQLLMSInstTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "PSQLLMSInst*.log", @"Install", true);
        internal static readonly LogSet RunAmyuniInstallTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "RunAmyuniInstall*.log", @"Install", true);
        internal static readonly LogSet SageEventLogCreationTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "SageEventLogCreation*.log", @"Install", true);
        internal static readonly LogSet SilentUnivTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "SilentUniv*.log", @"Install", true);
        internal static readonly LogSet StopServicesTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "StopServices*.log", @"Install", true);
        internal static readonly LogSet SuiteUpTasksTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "SuiteUpTasks*.log", @"Install", true);
        internal static readonly LogSet ThatsAllTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "ThatsAll*.log", @"Install", true);
        internal static readonly LogSet SolvinorTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "Solvinor*.log", @"Install", true);
        /// <summary>
        /// Matches names with text before "_Solvinor". A name that starts with "_Solvinor"
        /// matches both this entry and SolvinorTempLogs, so it can be listed twice.
        /// </summary>
        internal static readonly LogSet _SolvinorTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "*_Solvinor*.log", @"Install", true);
        internal static readonly LogSet TSAccountingTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "tsAccounting*.log", @"Install", true);
        internal static readonly LogSet TsCliTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "TsCli*.log", @"Install", true);
        internal static readonly LogSet TsSrvTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "TsSrv*.log", @"Install", true);
        internal static readonly LogSet UnivConfigTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "UnivConfig*.log", @"Install", true);
        internal static readonly LogSet UniversalConfigIISTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "UniversalConfigIIS*.log", @"Install", true);
        internal static readonly LogSet PatchingMechanismTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "PatchingMechanism*.log", @"Install", true);
        internal static readonly LogSet OC_SilentTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "OC_SilentLogFile.log", @"Install", true);
        internal static readonly LogSet PostPSQLInstallTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "PostPSQLInstall*.log", @"Install", true);
        internal static readonly LogSet PrePSQLInstallTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "PrePSQLInstall*.log", @"Install", true);
        internal static readonly LogSet SilentAccountingInstallTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "SilentAccountingInstall*.log", @"Install", true);
        internal static readonly LogSet SilentPostInstallConfigTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "SilentPostInstallConfig*.log", @"Install", true);
        internal static readonly LogSet SilentPreInstallConfigTempLogs = new LogSet("Install Temp", Path.GetTempPath(), "SilentPreInstallConfig*.log", @"Install", true);

        #endregion

        /// <summary>
        /// Evaluates Files twice, so the folder is checked and enumerated again on each call; a
        /// missing folder gives false through the null check, and an empty folder gives false
        /// through Any.
        /// </summary>
        internal bool Exists => Files != null && Files.Any();
        /// <summary>
        /// Returns null rather than an empty sequence when the folder is missing, so callers other
        /// than Exists must test for null. The enumeration is lazy and searches only FilePath
        /// itself, never its subfolders.
        /// </summary>
        internal IEnumerable<string> Files => !Directory.Exists(FilePath) ? null : Directory.EnumerateFiles(FilePath, FileNamePattern, SearchOption.TopDirectoryOnly);
    }
}
