namespace AdminUI.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("AdminUI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string ApplicationUnhandledExceptionMessage
        {
            get { return ResourceManager.GetString("ApplicationUnhandledExceptionMessage", Culture); }
        }

        public static string ApplicationUnhandledExceptionTitle
        {
            get { return ResourceManager.GetString("ApplicationUnhandledExceptionTitle", Culture); }
        }

        public static string BackupCanceled
        {
            get { return ResourceManager.GetString("BackupCanceled", Culture); }
        }

        public static string BackupFailed
        {
            get { return ResourceManager.GetString("BackupFailed", Culture); }
        }

        public static string BackupSuccess
        {
            get { return ResourceManager.GetString("BackupSuccess", Culture); }
        }

        public static string BelowRecommendedSQLServerVersionMessage
        {
            get { return ResourceManager.GetString("BelowRecommendedSQLServerVersionMessage", Culture); }
        }

        public static string CancelCreateConfigurationDatabaseMessage
        {
            get { return ResourceManager.GetString("CancelCreateConfigurationDatabaseMessage", Culture); }
        }

        public static string CancelUpgradeConfigurationDatabaseMessage
        {
            get { return ResourceManager.GetString("CancelUpgradeConfigurationDatabaseMessage", Culture); }
        }

        public static string CollationMustBeSQLLatinGgeneralCP1CSASMessage
        {
            get { return ResourceManager.GetString("CollationMustBeSQLLatinGgeneralCP1CSASMessage", Culture); }
        }

        public static string ConnectToSQLServerHelpMessage
        {
            get { return ResourceManager.GetString("ConnectToSQLServerHelpMessage", Culture); }
        }

        public static string ConnectToSQLServerHelpTitle
        {
            get { return ResourceManager.GetString("ConnectToSQLServerHelpTitle", Culture); }
        }

        public static string CreateConfigurationDatabaseQuestion
        {
            get { return ResourceManager.GetString("CreateConfigurationDatabaseQuestion", Culture); }
        }

        public static string CreateConfigurationDatabaseTitle
        {
            get { return ResourceManager.GetString("CreateConfigurationDatabaseTitle", Culture); }
        }

        public static string CreatingConfigurationDatabaseInitialMessage
        {
            get { return ResourceManager.GetString("CreatingConfigurationDatabaseInitialMessage", Culture); }
        }

        public static string CurrentUserIsSA
        {
            get { return ResourceManager.GetString("CurrentUserIsSA", Culture); }
        }

        public static string Error_CannotInstallSQLExpressTitle
        {
            get { return ResourceManager.GetString("Error_CannotInstallSQLExpressTitle", Culture); }
        }

        public static string Error_CreateServiceFailed
        {
            get { return ResourceManager.GetString("Error_CreateServiceFailed", Culture); }
        }

        public static string Error_DashboardSynchFailed
        {
            get { return ResourceManager.GetString("Error_DashboardSynchFailed", Culture); }
        }

        public static string Error_FailedToCreateOutputFolder
        {
            get { return ResourceManager.GetString("Error_FailedToCreateOutputFolder", Culture); }
        }

        public static string Error_InvalidOutputFolder
        {
            get { return ResourceManager.GetString("Error_InvalidOutputFolder", Culture); }
        }

        public static string Error_LinkToMobileBeforeSynch
        {
            get { return ResourceManager.GetString("Error_LinkToMobileBeforeSynch", Culture); }
        }

        public static string Error_SSVFailed
        {
            get { return ResourceManager.GetString("Error_SSVFailed", Culture); }
        }

        public static string Error_WrongSQLOwner
        {
            get { return ResourceManager.GetString("Error_WrongSQLOwner", Culture); }
        }

        public static string EventLogSource
        {
            get { return ResourceManager.GetString("EventLogSource", Culture); }
        }

        public static string FirewallProductName
        {
            get { return ResourceManager.GetString("FirewallProductName", Culture); }
        }

        public static string FoundNonSage300DBMessage
        {
            get { return ResourceManager.GetString("FoundNonSage300DBMessage", Culture); }
        }

        public static string InvalidBackupFile
        {
            get { return ResourceManager.GetString("InvalidBackupFile", Culture); }
        }

        public static string LanguageIsNotSupported
        {
            get { return ResourceManager.GetString("LanguageIsNotSupported", Culture); }
        }

        public static string MainWindowTitle
        {
            get { return ResourceManager.GetString("MainWindowTitle", Culture); }
        }

        public static string NotifyRestartRemotePrint
        {
            get { return ResourceManager.GetString("NotifyRestartRemotePrint", Culture); }
        }

        public static string Question_ConfirmServerMigrate
        {
            get { return ResourceManager.GetString("Question_ConfirmServerMigrate", Culture); }
        }

        public static string Question_CreateOutputFolder
        {
            get { return ResourceManager.GetString("Question_CreateOutputFolder", Culture); }
        }

        public static string RepairServicesMessage
        {
            get { return ResourceManager.GetString("RepairServicesMessage", Culture); }
        }

        public static string SQLMemorySetTooHigh
        {
            get { return ResourceManager.GetString("SQLMemorySetTooHigh", Culture); }
        }

        public static string SQLServerAuthenticationMode
        {
            get { return ResourceManager.GetString("SQLServerAuthenticationMode", Culture); }
        }

        public static string SQLValidationErrorTitle
        {
            get { return ResourceManager.GetString("SQLValidationErrorTitle", Culture); }
        }

        public static string SQLValidationWarningTitle
        {
            get { return ResourceManager.GetString("SQLValidationWarningTitle", Culture); }
        }

        public static string SentryDNSEnvironmentVariableName
        {
            get { return ResourceManager.GetString("SentryDNSEnvironmentVariableName", Culture); }
        }

        public static string ServerTCPIPIsNotEnabled
        {
            get { return ResourceManager.GetString("ServerTCPIPIsNotEnabled", Culture); }
        }

        public static string SeverLoginModeIsIntegratedSecurityOnly
        {
            get { return ResourceManager.GetString("SeverLoginModeIsIntegratedSecurityOnly", Culture); }
        }

        public static string SingleInstanceErrorMessage
        {
            get { return ResourceManager.GetString("SingleInstanceErrorMessage", Culture); }
        }

        public static string SingleInstanceErrorTitle
        {
            get { return ResourceManager.GetString("SingleInstanceErrorTitle", Culture); }
        }

        public static string StartServiceLogMessage
        {
            get { return ResourceManager.GetString("StartServiceLogMessage", Culture); }
        }

        public static string SystemEnviromentWarningTitle
        {
            get { return ResourceManager.GetString("SystemEnviromentWarningTitle", Culture); }
        }

        public static string SystemNotRunAsHighPerformanceMessage
        {
            get { return ResourceManager.GetString("SystemNotRunAsHighPerformanceMessage", Culture); }
        }

        public static string Title_ErrorDialog
        {
            get { return ResourceManager.GetString("Title_ErrorDialog", Culture); }
        }

        public static string Title_WarningDialog
        {
            get { return ResourceManager.GetString("Title_WarningDialog", Culture); }
        }

        public static string UnableToInstallSQLExpressGeneric
        {
            get { return ResourceManager.GetString("UnableToInstallSQLExpressGeneric", Culture); }
        }

        public static string UnableToInstallSQLExpressInstallerNotFound
        {
            get { return ResourceManager.GetString("UnableToInstallSQLExpressInstallerNotFound", Culture); }
        }

        public static string UnsupportedSQLServerVersionMessage
        {
            get { return ResourceManager.GetString("UnsupportedSQLServerVersionMessage", Culture); }
        }

        public static string UpgradingConfigurationDatabaseInitialMessage
        {
            get { return ResourceManager.GetString("UpgradingConfigurationDatabaseInitialMessage", Culture); }
        }

        public static string UserIsNotSysAdmin
        {
            get { return ResourceManager.GetString("UserIsNotSysAdmin", Culture); }
        }

        public static string UserNTAuthoritySystemIsnotSysAdmin
        {
            get { return ResourceManager.GetString("UserNTAuthoritySystemIsnotSysAdmin", Culture); }
        }

        public static string WarnRegardingUpgradeFromVersion17
        {
            get { return ResourceManager.GetString("WarnRegardingUpgradeFromVersion17", Culture); }
        }

        public static string WarnRegardingUpgradeFromVersion17_Title
        {
            get { return ResourceManager.GetString("WarnRegardingUpgradeFromVersion17_Title", Culture); }
        }

        public static string WindowAuthenticationMode
        {
            get { return ResourceManager.GetString("WindowAuthenticationMode", Culture); }
        }

        public static string WindowsServiceStarted
        {
            get { return ResourceManager.GetString("WindowsServiceStarted", Culture); }
        }

        public static string WindowsServiceStartedAlready
        {
            get { return ResourceManager.GetString("WindowsServiceStartedAlready", Culture); }
        }

        public static string WindowsServiceStartedWithArgs
        {
            get { return ResourceManager.GetString("WindowsServiceStartedWithArgs", Culture); }
        }

        public static string WindowsServiceStarting
        {
            get { return ResourceManager.GetString("WindowsServiceStarting", Culture); }
        }

        public static string WindowsServiceStatus
        {
            get { return ResourceManager.GetString("WindowsServiceStatus", Culture); }
        }

        public static string WindowsServiceStatusCheck
        {
            get { return ResourceManager.GetString("WindowsServiceStatusCheck", Culture); }
        }

        public static string WindowsServiceStatusError
        {
            get { return ResourceManager.GetString("WindowsServiceStatusError", Culture); }
        }

        public static string WindowsServiceStopped
        {
            get { return ResourceManager.GetString("WindowsServiceStopped", Culture); }
        }

        public static string WindowsServiceStoppedAlready
        {
            get { return ResourceManager.GetString("WindowsServiceStoppedAlready", Culture); }
        }

        public static string WindowsServiceStopping
        {
            get { return ResourceManager.GetString("WindowsServiceStopping", Culture); }
        }
    }
}
