/*
 * Collects PEP data from a command-line run, either by opening PEPUIForm or by having PEPEngine
 * gather and upload the data with no window. DoMain writes an in-progress marker file at the start
 * and deletes it at the end, with the file's folder taken from registry values. The static
 * properties work out the mode and the migration details by reading Environment.GetCommandLineArgs
 * again on every access. The exit code is always 0.
 */
using System;
using Sage.PEP.Properties;

namespace Sage.PEP.ClientWrapper
{
  internal static class Program
  {
    /// <summary> 
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    private static int Main(string[] arguments)
    {
      return DoMain(arguments);
    }

    /// <summary>
    /// Performs the work (separate from Main for call out in unit testing)
    /// </summary>
    private static int DoMain(string[] arguments)
    {
      // Any exception skips the rest of the try, including the marker deletion, so the marker file
      // is left on disk while the process still returns 0.
      try
      {
        SetInProgressFlag(true);
        System.Windows.Forms.Application.EnableVisualStyles();
        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
        // The modes are tested in a fixed order: accounting, then estimating, then migration. When
        // several switches are given only the first one runs, and when none match nothing happens
        // in either branch.
        if (ShowForm)
        {
          if (CheckAccounting)
          {
            System.Windows.Forms.Application.Run(new PEPUIForm(PEP.Properties.Resources.AccountingCheck));
          }
          else if (CheckEstimating)
          {
            System.Windows.Forms.Application.Run(new PEPUIForm(Properties.Resources.EstimatingCheck));
          }
          else if (TrackMigration)
          {
            System.Windows.Forms.Application.Run(new PEPUIForm(PEP.Properties.Resources.MigrationTracking, MigrationType, MigrationSource, MigrationTarget, MigrationFailureCount, MigrationSuccessCount, MigrationResult));
          }
        }
        else
        {
          PEPEngine engine = new PEPEngine();

          // Refresh the PEP settings
          engine.GetPEPSettings();

          // Both versions are compared before the opt-out checks, so these engine calls happen
          // even when PEP turns out to be disabled.
          bool minovioVersionSame = engine.CompareMINOVIOVersions();
          bool estVersionSame = engine.CompareEstVersions();

          // Collection runs only when all four checks are false: customer opt-out, registry
          // disable, global disable and stopped.
          if (!engine.GetCustomerOptOut() && !engine.GetPEPRegistryDisable() && !engine.GetPEPGloballyDisabled() && !engine.GetPEPStopped())
          {
            // Accounting and estimating data are sent only when the engine reports a version
            // change, while migration tracking is sent on every run.
            if ((CheckAccounting && !minovioVersionSame) ||
                (CheckEstimating && !estVersionSame) || TrackMigration)
            {
              // The application id the engine reads is stored back into the engine before any data
              // is collected.
              engine.SetApplicationId(engine.GetApplicationId());

              if (CheckAccounting)
              {
                engine.CollectPEPData(PEP.Properties.Resources.AccountingCheck);
              }
              else if (CheckEstimating)
              {
                engine.CollectPEPData(PEP.Properties.Resources.EstimatingCheck);
              }
              else if (TrackMigration)
              {
                engine.CollectPEPData(PEP.Properties.Resources.MigrationTracking, MigrationType, MigrationSource, MigrationTarget, MigrationFailureCount, MigrationSuccessCount, MigrationResult);
              }

              // The upload runs once, after whichever CollectPEPData branch was taken.
              engine.UploadPEPData();
            }
          }
        }

        SetInProgressFlag(false);
      }
      catch
      {
      }

      return 0; // default (success)
    }

    /// <summary>
    /// Does nothing when the registry subkey is missing. Otherwise it picks the first registry
    /// value that is present and non-empty, in this order: LocalAppDataDirectory,
    /// WorkstationAppDataDirectory, AppDataDirectory.
    /// </summary>
    private static void SetInProgressFlag(bool isInProgress)
    {
      string filePath = "";
      string fileName = "\\PEPInProgress.txt";
      Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PEP.Properties.Resources.SolvinorSubKey);
      if (key != null)
      {
        filePath = key.GetValue(PEP.Properties.Resources.LocalAppDataDirectory, "").ToString() + fileName;

        // A missing or empty value leaves only the file name. For example, "" +
        // "\\PEPInProgress.txt" equals fileName, so the next value is tried. If all three are
        // empty, the path stays rooted at the current drive.
        if (filePath == fileName)
        {
          filePath = key.GetValue(PEP.Properties.Resources.WorkstationAppDataDirectory, "").ToString() + fileName;
        }

        if (filePath == fileName)
        {
          filePath = key.GetValue(PEP.Properties.Resources.AppDataDirectory, "").ToString() + fileName;
        }

        if (isInProgress)
        {
          // StreamWriter replaces any existing marker rather than appending to it.
          System.IO.StreamWriter WriteToFile = new System.IO.StreamWriter(filePath);
          WriteToFile.WriteLine("PEP in progress...");
          WriteToFile.Close();
        }
        else
        {
          System.IO.File.Delete(filePath);
        }
      }
    }

    /// <summary>
    /// Utility function to remove any '"' at the end of a string.
    /// </summary>
    private static string StripEndingQuote(string targetString)
    {
      // Removes every trailing quote and leaves leading ones. For example, abc"" becomes abc, and
      // an empty string comes back unchanged.
      while (targetString.EndsWith("\""))
      {
        targetString = targetString.Substring(0, targetString.Length - 1);
      }

      return targetString;
    }
    #region "properties"

    #region "UI properties"

    /// <summary>
    /// Identify /showForm parameter - to identify if the UI form should be displayed or not.
    /// </summary>
    internal static bool ShowForm
    {
      get
      {
        // Matches the whole argument with case ignored, so /SHOWFORM counts but /showForm:x does
        // not.
        return (Array.FindIndex(Environment.GetCommandLineArgs(), argument => argument.Equals("/showForm", StringComparison.InvariantCultureIgnoreCase)) == -1 ? false : true);
      }
    }
    #endregion

    #region "Check Parameter"

    internal static bool CheckAccounting
    {
      get
      {
        return (Array.FindIndex(Environment.GetCommandLineArgs(), argument => argument.Equals("/check:Accounting", StringComparison.InvariantCultureIgnoreCase)) == -1 ? false : true);
      }
    }

    internal static bool CheckEstimating
    {
      get
      {
        return (Array.FindIndex(Environment.GetCommandLineArgs(), argument => argument.Equals("/check:Estimating", StringComparison.InvariantCultureIgnoreCase)) == -1 ? false : true);
      }
    }

    internal static bool TrackMigration
    {
      get
      {
        // This is a prefix match, so a bare "/Migration:" with no value still turns on tracking.
        return (Array.FindIndex(Environment.GetCommandLineArgs(), argument => argument.StartsWith("/Migration:", StringComparison.InvariantCultureIgnoreCase)) == -1 ? false : true);
      }
    }

    #endregion

    #region "Migration information"

    internal static short MigrationFailureCount
    {
      get
      {
        string[] args = Environment.GetCommandLineArgs();
        // If the prefix appears more than once, FindIndex returns the first occurrence.
        int argumentPosition = Array.FindIndex(args, argument => argument.StartsWith("/failure:", StringComparison.InvariantCultureIgnoreCase));
        if (argumentPosition > -1)
        {
          string argVal = args[argumentPosition];
          // Removes everything up to and including the first colon. For example, "/failure:12"
          // becomes "12", which becomes 12. An empty value, a non-numeric value or one above 32767
          // throws, and DoMain catches it.
          return Convert.ToInt16(argVal.Remove(0, argVal.IndexOf(":") + 1));
        }
        // A missing switch gives 0 instead of throwing.
        return 0;
      }
    }

    internal static string MigrationResult
    {
      get
      {
        string[] args = Environment.GetCommandLineArgs();
        int argumentPosition = Array.FindIndex(Environment.GetCommandLineArgs(), argument => argument.StartsWith("/result:", StringComparison.InvariantCultureIgnoreCase));
        if (argumentPosition > -1)
        {
          string argVal = args[argumentPosition];
          // For example, "/result:Done\"" gives Done. Text after the first colon is kept as it is,
          // including any further colons.
          return StripEndingQuote(argVal.Remove(0, argVal.IndexOf(":") + 1));
        }
        return String.Empty;
      }
    }

    internal static string MigrationSource
    {
      get
      {
        string[] args = Environment.GetCommandLineArgs();
        int argumentPosition = Array.FindIndex(Environment.GetCommandLineArgs(), argument => argument.StartsWith("/source:", StringComparison.InvariantCultureIgnoreCase));
        if (argumentPosition > -1)
        {
          string argVal = args[argumentPosition];
          // The source and target values follow the same parse-then-strip rule as the result
          // value.
          return StripEndingQuote(argVal.Remove(0, argVal.IndexOf(":") + 1));
        }
        return String.Empty;
      }
    }

    internal static short MigrationSuccessCount
    {
      get
      {
        string[] args = Environment.GetCommandLineArgs();
        int argumentPosition = Array.FindIndex(Environment.GetCommandLineArgs(), argument => argument.StartsWith("/success:", StringComparison.InvariantCultureIgnoreCase));
        if (argumentPosition > -1)
        {
          string argVal = args[argumentPosition];
          // This uses the same Int16 parsing as the failure count, with the same exceptions.
          return Convert.ToInt16(argVal.Remove(0, argVal.IndexOf(":") + 1));
        }
        return 0;
      }
    }

    internal static string MigrationTarget
    {
      get
      {
        string[] args = Environment.GetCommandLineArgs();
        int argumentPosition = Array.FindIndex(Environment.GetCommandLineArgs(), argument => argument.StartsWith("/target:", StringComparison.InvariantCultureIgnoreCase));
        if (argumentPosition > -1)
        {
          string argVal = args[argumentPosition];
          return StripEndingQuote(argVal.Remove(0, argVal.IndexOf(":") + 1));
        }
        return String.Empty;
      }
    }

    internal static string MigrationType
    {
      get
      {
        string[] args = Environment.GetCommandLineArgs();
        int argumentPosition = Array.FindIndex(Environment.GetCommandLineArgs(), argument => argument.StartsWith("/Migration:", StringComparison.InvariantCultureIgnoreCase));
        if (argumentPosition > -1)
        {
          string argVal = args[argumentPosition];
          // Unlike the source, target and result values, the type value keeps any trailing quote.
          return argVal.Remove(0, argVal.IndexOf(":") + 1);
        }
        return String.Empty;
      }
    }
    #endregion

    #endregion

  }
}
