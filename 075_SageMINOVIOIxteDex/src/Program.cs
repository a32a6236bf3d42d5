/*
 * Static entry points that drive the external Bratalin forms viewer. LaunchFormsViewer writes a
 * config.ini into the company folder and starts the viewer with it. DoUpdateIfNecessary runs the
 * viewer's update check and asks the user whether to update. ValidateInternetConnection gates that
 * check on a DNS lookup. Both update paths signal that the task must stop by throwing
 * BratalinErrorException with an empty message. Log wraps Sage.Logging entries and swallows every
 * error raised while logging.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Sage.Logging;

namespace Sage.MINOVIO.IxteDex
{
    /// <summary>
    ///  The main class for communicating with Bratalin.
    /// </summary>
    public static class Run
    {
        /// <summary>
        ///  Writes the configuration file for the currently open company and launches the forms viewer.
        /// </summary>
        /// <param name="companyTaxId">The Federal ID for the currently open company</param>
        /// <returns>True if the forms viewer was launched, otherwise false</returns>
        public static bool LaunchFormsViewer(string companyTaxId, string formName, string appName, string strGUIDFedIDFolderPath, eOperationMode mode, eHistoryFilter historyFilter, bool isNonUSCompany)
        {
            // Non-US companies pass the full tax ID as an extra value; the company value itself is
            // cut to its first nine digits.
            string nonUSEin = isNonUSCompany ? companyTaxId : "";
            // The literal "\\config.ini" here and Setup.ConfigFile used for the launch hold the
            // same name; both must stay equal or the viewer gets a path with no file.
            ConfigurationFile config = new ConfigurationFile(strGUIDFedIDFolderPath + "\\config.ini",
                Setup.TruncateToNineDigits(companyTaxId), mode, nonUSEin)
            {
                HistoryFilter = historyFilter,
                BratalinForm = formName,
                DataFile = Setup.GetOutputFullFilePath(appName, strGUIDFedIDFolderPath),
                CompanyDirectory = strGUIDFedIDFolderPath
            };
            // On a write failure the user sees an error and the viewer is not started.
            if (false == config.WriteConfigurationFile())
            {
                MessageBox.Show(Properties.Resources.ErrorUnableToCreateConfigFile, Setup.TaskTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Setting Key makes the launcher add a /key switch.
            ProgramLauncher launcher = new ProgramLauncher(Setup.pathToBratalinApp, Setup.VENDOR_CODE)
                { Key = Setup.Key };
            return launcher.LaunchFormsViewer(strGUIDFedIDFolderPath + "\\" + Setup.ConfigFile);
        }

        /// <summary>
        /// Yes starts the updater without waiting and then throws. Cancel throws. No, or any other
        /// check result, returns normally and the task goes on.
        /// </summary>
        public static void DoUpdateIfNecessary()
        {
            ProgramLauncher launcher = new ProgramLauncher(Setup.pathToBratalinApp, Setup.VENDOR_CODE);

            eUpdateCheckResult result = launcher.CheckForUpdates();
            if (result == eUpdateCheckResult.MandatoryUpdate || result == eUpdateCheckResult.OptionalUpdate)
            {
                DialogResult buttonResult = MessageBox.Show("An update is available for Bratalin.  After the update completes, please launch this task again.\n\n Would you like to update now?", Setup.TaskTitle, MessageBoxButtons.YesNoCancel);
                if (buttonResult == DialogResult.Yes)
                {
                    launcher.DoUpdate();
                    throw new BratalinErrorException(""); // Don't display error. Updates will have taken care of that.
                }
                else if (buttonResult == DialogResult.Cancel)
                {
                    throw new BratalinErrorException(""); // Don't display error. Updates will have taken care of that.
                }
            }
        }

        /// <summary>
        /// A successful lookup returns true. On failure, Yes returns false, so the caller skips the
        /// update check; No throws to stop the task.
        /// </summary>
        public static bool ValidateInternetConnection()
        {
            bool result = false;
            try
            {
                System.Net.Dns.GetHostEntry("www.formsvendor.example");
                result = true;
            }
            catch
            {
                if (DialogResult.No == MessageBox.Show(Properties.Resources.IDS_BRATALIN_UNAVAILABLE, "eFile Connectivity", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    throw new BratalinErrorException("http://www.formsvendor.example is not accessible.");
                }
            }

            return result;
        }
    }

    public static class Log
    {
        public static void WriteLogMessage(string message, LogSeverity sev, string task)
        {
            // Any error while building or writing the entry is swallowed, so logging never reaches
            // the caller.
            try
            {
                Sage.Logging.LogEntry logEntry = new Sage.Logging.LogEntry();
                logEntry.LogType = LogType.iCalc;
                logEntry.Severity = sev;
                logEntry.Task = task;
                logEntry.Message = message;
                logEntry.Create();
            }
            catch{}
        }

        public static void WriteLogMessageFromException(Exception ex, LogSeverity sev, string task)
        {
            try
            {
                Sage.Logging.LogEntry logEntry = new Sage.Logging.LogEntry();
                logEntry.LogType = LogType.iCalc;
                logEntry.Severity = sev;
                logEntry.Task = task;
                logEntry.Message = ex.Message;

                // Each Data pair goes on its own indented line. For example {File: a.txt} gives
                // "Additional Information:" then "  File: a.txt". If formatting fails, the entry
                // is still written without Details.
                if (ex.Data != null && ex.Data.Count > 0)
                {
                    try
                    {
                        string details = "Additional Information:";
                        foreach (System.Collections.DictionaryEntry de in ex.Data)
                        {
                            details += string.Format("{0}  {1}: {2}", Environment.NewLine, de.Key, de.Value);
                        }

                        logEntry.Details = details;
                    }
                    catch
                    {
                    }
                }

                logEntry.Create();
            }
            catch{}
        }
    }
}
