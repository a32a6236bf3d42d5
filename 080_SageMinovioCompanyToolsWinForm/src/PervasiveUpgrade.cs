/*
 * Upgrades data folders by running TSUP.EXE once per folder with no window. The list overload
 * calls the single-folder overload for each folder, and that overload shows a WaitProgress dialog
 * that runs UpgradeFolder. UpgradeFolder starts the process, waits for it and stores its exit code
 * in the static _upgradeResult, which the single-folder overload then returns. A non-zero code
 * counts as a failure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Sage.Business.Shared;
using Sage.Windows.Forms.ELNETIA.Controls;

namespace Sage.Minovio.CompanyToolsWinForm
{
    public static class PervasiveUpgrade
    {
        #region "fields"
        /// <summary>
        /// Carries the exit code from UpgradeFolder back to Upgrade; it is reset to 0 at the start
        /// of each run.
        /// </summary>
        private static int _upgradeResult;
        #endregion "fields"

        #region "public methods"
        public static void Upgrade(List<string> folders, string logName, bool showErrorLogs, bool continueOnErrors)
        {
            foreach (string sFolder in folders)
            {
                string sLogFile = Path.Combine(sFolder, logName);
                // The error log is always named TSUP_errors.txt inside the folder being upgraded,
                // next to the log named by logName.
                string sErrorLogFile = Path.Combine(sFolder, "TSUP_errors.txt");
                if (Upgrade(sFolder, sLogFile, sErrorLogFile) != 0)
                {
                    // there were one or more errors in the upgrade of this company
                    // there may be a new log file
                    if (showErrorLogs)
                    {
                        // Each file is opened only if it exists, through the shell rather than by
                        // starting a named program.
                        if (File.Exists(sErrorLogFile))
                        {
                            ProcessStartInfo start = new ProcessStartInfo();
                            start.FileName = sErrorLogFile;
                            start.Verb = "open";   // select the app registered for com requests
                            Process.Start(start);
                        }

                        // also show log if it exists
                        if (File.Exists(sLogFile))
                        {
                            ProcessStartInfo start = new ProcessStartInfo();
                            start.FileName = sLogFile;
                            start.Verb = "open";   // select the app registered for com requests
                            Process.Start(start);
                        }
                    }

                    // Without continueOnErrors, the first failing folder ends the loop and later
                    // folders are not attempted.
                    if (!continueOnErrors)
                    {
                        break;
                    }
                }
            }
        }

        public static int Upgrade(string folder, string logFileName, string errLogFile)
        {
            string sTitle = string.Format(CultureInfo.CurrentUICulture,
                                          "Upgrading '{0}'",
                                          folder);
            WaitProgress.ShowDialog(UpgradeFolder,
                                    new object[] { folder, logFileName, errLogFile },
                                    sTitle);
            // Returns the value that UpgradeFolder left in the shared static field once the dialog
            // call returns.
            return _upgradeResult;
        }

        private static void UpgradeFolder(object sender, WorkerEventArgs args)
        {
            _upgradeResult = 0;
            string sFolder = (string)((Object[])args.Parameters)[0];
            // need to remove any trailing slashes
            while (sFolder.EndsWith("\\"))
            {
                // Stripping trailing backslashes, so that C:\Data\ becomes C:\Data, keeps a
                // backslash from standing right before the closing quote of the --folder argument,
                // where standard Windows argument parsing would read it as an escaped quote.
                sFolder = sFolder.Substring(0, sFolder.Length - 1);
            }
            string sLogFileName = (string)((Object[])args.Parameters)[1];
            string sErrLogFile = (string)((Object[])args.Parameters)[2];

            const string TSUPEXE = "TSUP.EXE";

            string sArgs = string.Format(@"-SP --folder=""{0}"" --print-file=""{1}"" > ""{2}""",
                                         sFolder, sLogFileName, sErrLogFile);
            ProcessStartInfo StartInfo = new ProcessStartInfo
                {
                    Arguments = sArgs,
                    CreateNoWindow = true,
                    FileName = TSUPEXE,
                    UseShellExecute = false,
                    WindowStyle = ProcessWindowStyle.Hidden
                };

            // WaitForExit blocks the worker until TSUP.EXE ends, and its exit code becomes the
            // upgrade result.
            using (Process process = Process.Start(StartInfo))
            {
                process.WaitForExit();
                _upgradeResult = process.ExitCode;
            }
        }
        #endregion "public methods" 
    }
}
