/*
 * Runs DashboardConsole.exe from the shared directory as a hidden child process, either to
 * synchronise the configured instance or to import, and echoes its standard output to the console.
 * Both public operations go through RunProcess, which blocks until the process ends and throws on
 * a nonzero exit code, so Synch recycles the MobileDashboard application pool only after a
 * successful run. The process is started through the injected ISystemContainer rather than by
 * Process.Start directly.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Sage.SystemWrapper;
using AdminUI.Models;
using Sage.CommandLine;
using System.Security.Principal;

namespace AdminUI.Services
{
    public class DashboardManager : IDashboardManager
    {
        private ISystemContainer _system;
        private string _dashboardConsole = "DashboardConsole.exe";

        public DashboardManager(ISystemContainer system)
        {
            _system = system;
        }

        public void Synch()
        {
            // A missing or empty InstanceName setting stops Synch before any process is started.
            string instanceName = ConfigurationManager.AppSettings["InstanceName"];

            if (string.IsNullOrEmpty(instanceName))
            {
                throw new InvalidOperationException(AdminUI.Properties.Resources.Error_LinkToMobileBeforeSynch);
            }
            
            // With InstanceName set to My Site the argument becomes synch -i "My Site"; the quotes
            // keep a name with spaces as one argument.
            RunProcess(string.Format(CultureInfo.CurrentCulture, "synch -i \"{0}\"", instanceName));

            using (var dashServerManager = new Microsoft.Web.Administration.ServerManager())
            {
                // The recycle is skipped when no application pool of that name exists.
                if (dashServerManager?.ApplicationPools["MobileDashboard"] != null)
                {
                    dashServerManager.ApplicationPools["MobileDashboard"].Recycle();
                }
            }
        }

        public void Import()
        {
            RunProcess("-import -i -c -u -p");
        }

        private void RunProcess(string argument)
        {
            // Redirection needs UseShellExecute false; stdout is echoed line by line, while stderr
            // is not redirected and goes to the inherited error stream.
            var startInfo = new System.Diagnostics.ProcessStartInfo(Path.Combine(RegistryPaths.SharedDirectoryPath, _dashboardConsole))
            {
                Arguments = argument,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                RedirectStandardError = false,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };

            using (var process = _system.Diagnostics.Process.Start(startInfo))
            {
                process.OutputDataReceived += (sender,
                    args) =>
                {
                    // Data is null once the output stream ends, which prints an empty line.
                    Console.WriteLine(args.Data);
                };

                // Asynchronous reading must start after the handler is attached; the parameterless
                // WaitForExit then also waits for the redirected output to drain.
                process.BeginOutputReadLine();
                process.WaitForExit();

                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, AdminUI.Properties.Resources.Error_DashboardSynchFailed));
                }
            }
        }
    }
}
