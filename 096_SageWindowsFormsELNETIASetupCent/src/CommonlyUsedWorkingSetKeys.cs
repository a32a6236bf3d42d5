namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
   /// <summary>
   /// Names of entries in the shared WorkingSet that wizards and tasks read and write. The string
   /// values are the lookup keys, so changing one breaks any code that reads an entry under the old
   /// string.
   /// </summary>
   public sealed class CommonlyUsedWorkingSetKeys
   {
      // When set to true controls should not change application state.  This is useful for wizards that want to show
      // users what the setup process is, without actually executing a real setup.
      public const string PreviewMode = "PreviewMode";
      public const string SETUPCOMPLETE = "SetupComplete";

      public const string CONFIGSERVICE = "ConfigurationService";
      public const string TEXTSERVICE = "TextService";
      public const string SERVICEPROXY = "ServiceProxy";

      public const string ARINSTALLED = "ARInstalled";
      public const string APINSTALLED = "APInstalled";
      public const string JCINSTALLED = "JCInstalled";
      public const string GLINSTALLED = "GLInstalled";
      public const string PRINSTALLED = "PRInstalled";
      public const string CNINSTALLED = "CNInstalled";
      public const string CMINSTALLED = "CMInstalled";
      public const string TXINSTALLED = "TXInstalled";

      public const string WIZTASKID = "WizTaskID";

      public const string ACCOUNTINGMETHOD = "AccountingMethodInfo";

      public const string REPORTTASKRETRIEVEROBJECT = "ReportTaskRetrieverObject";
      public const string REPORTTASKSXMLFILE = "ReportTasksXmlFile";

      public const string FILEEXISTS = "FileExists";

      public const string PREDETERMINED_SETTINGS_APP_ABBR = "PredetrminedSettingsApplicationAbbr";
   }
}
