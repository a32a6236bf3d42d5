/*
 * Starts BratalinForms.exe from an install folder with command-line switches, always passing the
 * vendor code. A launch adds a config file and an optional key and does not wait. "/update check"
 * blocks until exit and turns the exit code into the result, and "/update" starts without waiting.
 * Each call first checks that the executable exists and throws FileNotFoundException otherwise. A
 * static flag shared by all instances stops a second update check while one is still pumping
 * messages.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;

namespace Sage.MINOVIO.IxteDex
{
    /// <summary>
    /// Provides methods for compiling config files, validating data files and launching Bratalin applications.
    /// </summary>
    public class ProgramLauncher
    {
        private string _bratalinLocation;
        private string _vendorCode;
        /// <summary>
        /// Static, so it guards every instance. It is needed because the wait loop in
        /// CheckForUpdates calls Application.DoEvents, which can run UI handlers that start another
        /// check.
        /// </summary>
        private static bool checkingForUpdates;

        public string Key { get; set; }

        /// <summary>
        /// Creates a ProgramLauncher.
        /// </summary>
        /// <param name="bratalinLocation">Location of Bratalin Forms Viewer. No trailing backslash.
        /// Example C:\Program Files\Bratalin Software\Bratalin Forms</param>
        /// <param name="vendorCode">Unique code assigned to clients.</param>
        public ProgramLauncher(string bratalinLocation, string vendorCode)
        {
            if (string.IsNullOrEmpty(bratalinLocation))
            {
                throw new ArgumentOutOfRangeException("bratalinLocation", "Missing argument: bratalinLocation may not be null or empty.");
            }
            if (string.IsNullOrEmpty(vendorCode))
            {
                throw new ArgumentOutOfRangeException("vendorCode", "Missing argument: vendorCode may not be null or empty.");
            }
            _bratalinLocation = bratalinLocation;
            _vendorCode = vendorCode;
        }

        /// <summary>
        /// Launches 1099 to Forms Viewer.
        /// </summary>
        /// <param name="configurationFile">Path to a completed configuration file.</param>
        /// <returns>true if launch succedeed, false otherwise.</returns>
        public bool LaunchFormsViewer(string configurationFile)
        {
            if (string.IsNullOrEmpty(configurationFile))
            {
                throw new ArgumentOutOfRangeException("configurationFile", "Missing argument: configurationFile may not be null or empty.");
            }

            string executablePath = System.IO.Path.Combine(_bratalinLocation, "BratalinForms.exe");
            ValidateExecutablePath(executablePath);

            // Builds, for example, /v CODE /cfg "C:\x\config.ini" /key K. Only the config path is
            // quoted, so it may contain spaces; the vendor code and key may not.
            StringBuilder args = new StringBuilder();
            args.Append("/v " + _vendorCode + " ");
            args.Append("/cfg \"" + configurationFile + "\" ");
            if (!string.IsNullOrEmpty(Key))
            {
                args.Append("/key " + Key);
            }

            Process processToLaunchFormsViewer = new Process();
            processToLaunchFormsViewer.StartInfo.FileName = executablePath;
            processToLaunchFormsViewer.StartInfo.Arguments = args.ToString();
            // The viewer is not waited for; the result only reports whether Start succeeded.
            bool launched = processToLaunchFormsViewer.Start();

            if (launched)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks for updates to the 1099 Forms Viewer application.
        /// </summary>
        public eUpdateCheckResult CheckForUpdates()
        {
            // A nested call throws the empty-message exception, which callers treat as a silent
            // stop.
            if (checkingForUpdates == true) // Prevent reentrant behavior
                throw new BratalinErrorException(""); // Don't display error. Updates will have taken care of that.

            checkingForUpdates = true;
            eUpdateCheckResult result;
            try
            {

            string executablePath = System.IO.Path.Combine(_bratalinLocation, "BratalinForms.exe");
            ValidateExecutablePath(executablePath);

            StringBuilder args = new StringBuilder();
            args.Append("/v " + _vendorCode + " ");
            args.Append("/update check");

            Process updateCheck = new Process();
            updateCheck.StartInfo.UseShellExecute = false;
            updateCheck.StartInfo.FileName = executablePath;
            updateCheck.StartInfo.Arguments = args.ToString();
            updateCheck.EnableRaisingEvents = true;

            if (updateCheck.Start())
            {
                // Polls every 50 ms and pumps the message queue so the UI keeps painting while the
                // check runs.
                while (!updateCheck.HasExited)
                {
                    Thread.Sleep(50);
                    Application.DoEvents();
                }
                // The exit code is cast straight to eUpdateCheckResult; a code with no named
                // member keeps its numeric value.
                result = (eUpdateCheckResult)updateCheck.ExitCode;
            }
            else
            {
                result = eUpdateCheckResult.Failure;
            }

            }
            finally
            {
                // Cleared even when ValidateExecutablePath or Start throws, so a failed check does
                // not block later ones.
                checkingForUpdates = false;
            }

            return result;
        }

        /// <summary>
        /// Launches the 1099 Forms Viewer update process.
        /// </summary>
        public void DoUpdate()
        {
            string executablePath = System.IO.Path.Combine(_bratalinLocation, "BratalinForms.exe");
            ValidateExecutablePath(executablePath);

            StringBuilder args = new StringBuilder();
            args.Append("/v " + _vendorCode + " ");
            args.Append("/update");

            Process updateCheck = new Process();
            updateCheck.StartInfo.UseShellExecute = false;
            updateCheck.StartInfo.FileName = executablePath;
            updateCheck.StartInfo.Arguments = args.ToString();
            updateCheck.Start();
        }

        private void ValidateExecutablePath(string executablePath)
        {
            if (!File.Exists(executablePath))
            {
                throw new FileNotFoundException("BratalinForms.exe not found in " + _bratalinLocation + " folder.");
            }
        }

        private void ValidateConfigurationFileExists(string configurationFilePath)
        {
            if (!File.Exists(configurationFilePath))
            {
                throw new FileNotFoundException("Specified configuration file (" + configurationFilePath + ") not found.");
            }
        }
    }
}
