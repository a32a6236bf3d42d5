/*
 * Checks that the host meets the replicator's startup requirements, and writes a description of
 * the machine to the program output. Verify gathers every failed check into one list and throws a
 * single InvalidOperationException naming all of them, so the user sees every problem at once. A
 * set SkipVerifyEnvironment switch bypasses Verify entirely. Record only reports and does not let
 * exceptions escape. VerifyRegionSettings supports the one check that compares the current thread
 * culture with the Sage 300 ELNETIA install country.
 */
using Microsoft.Win32;
using Sage.CommandLine;
using Sage.Diagnostics;
using Sage.GlobalSettings;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace Sage.JalroBex.Replicator
{

    public static class Environment
    {
        public static void Verify()
        {
            if (Application.IsSet("SkipVerifyEnvironment"))
            {
                return;
            }

            List<string> issues = new List<string>();

            if (Sage.Environment.Machine.IsWorkgroup())
            {
                issues.Add("Must be joined to a Windows Domain");
            }

            if (Sage.Environment.Machine.IsDomainController())
            {
                issues.Add("Must not be a Windows Domain Controller");
            }

            if (!Sage.Environment.User.InAdministratorsRole())
            {
                issues.Add("Must be started under the security context of a local machine administrator");
            }

            if (!Sage.Environment.Performance.Is64BitOS)
            {
                issues.Add("Must be on a 64 bit Windows operating system");
            }

            //do not do anything if performance warnings have been overridden
            using (var subKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Solvinor\\Replicator"))
            {
                // A missing key or a missing PerformanceWarning value reads as 0. The CPU and
                // memory checks therefore run unless that value has been set to something other
                // than 0.
                if ((int) (subKey?.GetValue("PerformanceWarning", 0) ?? 0) == 0)
                {
                    if (Sage.Environment.Performance.NumberOfProcessors < 4)
                    {
                        issues.Add("Must have a CPU with at least 4 execution cores");
                    }

                    // 16 * 1024 is 16384 MB, so a machine that reports 16000 MB of RAM fails this
                    // check.
                    if (Sage.Environment.Performance.PhysicalMemoryInMB < 16 * 1024)
                    {
                        issues.Add("Must have at least 16 GB of physical RAM");
                    }
                }
            }

            if (!Sage.Environment.Disk.Is8Dot3CreationIsDisabled())
            {
                issues.Add("NTFS 8.3 file names must be disabled");
            }

            if (!VerifyRegionSettings())
            {
                issues.Add("The execution account's regional settings must match the Sage 300 ELNETIA installation country.");
            }

            // With two failures the message is the header line, a blank line, then the lines "  •
            // Must have at least 16 GB of physical RAM" and "  • NTFS 8.3 file names must be
            // disabled", then a blank line and the contact line.
            if (issues.Count > 0)
            {
                var bullet = "•";

                throw new InvalidOperationException("JalroBex cannot start because your system does not meet one or more of the following critical requirements:" +
                    "\n\n  " + bullet + " " + string.Join("\n  " + bullet + " ", issues) +
                    "\n\nContact your system administrator for assistance.");
            }
        }

        public static void Record()
        {
            // The whole report sits in one try block. An exception from any probe skips the
            // remaining lines and is only logged, so startup is not stopped.
            try
            {
                Program.WriteLine($"JalroBex.exe Version {Program.Version}       Build Time: {Program.BuildTime}");

                Program.WriteLine($"OS Name: {Sage.Environment.OSVersion.Description}");
                Program.WriteLine($"OS Version: {Sage.Environment.OSVersion.RealVersion}");
                Program.WriteLine($"OS Version (compatibility mode): {System.Environment.OSVersion.VersionString}");

                int dotnetReleaseVersion = 0;
                string dotnetReleaseSource = string.Empty;

                // The release number and its source are returned through out parameters, so the
                // initial values above are always overwritten.
                var dotnetVersion = Sage.Environment.DotNetFramework.GetVersionInformation(out dotnetReleaseVersion, out dotnetReleaseSource);

                Program.WriteLine($".NET Framework Version: {dotnetVersion}");
                Program.WriteLine($".NET Framework release: {dotnetReleaseVersion}");
                Program.WriteLine($".NET Framework source: {dotnetReleaseSource}");

                // UACLevel returns a tuple, and only its second item is printed.
                Program.WriteLine("UAC Level: {0}", Sage.Environment.Machine.UACLevel().Item2);

                Program.WriteLine("System Total Physical Memory: {0:N0} MB", Sage.Environment.Machine.GetTotalPhysicalMemoryInMB());
                Program.WriteLine("Domain Controller: {0}", Sage.Environment.Machine.IsDomainController());
                Program.WriteLine("Virtual Machine: {0}", Sage.Environment.Machine.IsVirtualMachine());
                Program.WriteLine("Workgroup: {0}", Sage.Environment.Machine.IsWorkgroup());
                Program.WriteLine("System Drive free space: {0:N0} GB", Sage.Environment.Machine.GetSystemDriveAvailableFreeSpaceInGB());
                Program.WriteLine("CPU: {0}", Sage.Environment.Machine.GetCPUName());
                Program.WriteLine("{0} CPUs at {1:N0} MHz", Sage.Environment.Performance.NumberOfProcessors, Sage.Environment.Performance.ProcessorSpeedInMHz);
                Program.WriteLine("NIC Speed: {0:N0} Mbps", Sage.Environment.Performance.NICSpeedInMbps);
                Program.WriteLine("Current Login account: {0}", Sage.Environment.User.Name());
                Program.WriteLine("Current RunAs account: {0}", Sage.Environment.User.RunAs());
                Program.WriteLine("Current Login is Administrator: {0}", Sage.Environment.User.InAdministratorsRole());
                Program.WriteLine($"OS Regional Settings: {Thread.CurrentThread.CurrentCulture.Name}.");
                Program.WriteLine($"Sage 300 ELNETIA Installation Country: {Sage.Environment.Sage300ELNETIA.InstallCountry}.");
                Program.WriteLine("Sage 300 ELNETIA Installation Version: {0}", Sage.Environment.Sage300ELNETIA.InstallVersion);
                Program.WriteLine("Pervasive Max Microkernel Memory Usage percent: {0}", Sage.Environment.Pervasive.GetMaxMicroKernelMemoryUsage());
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        /// <summary>
        /// Only the United States, Canada and Australia are checked, each against a single culture
        /// name. Any other install country passes.
        /// </summary>
        private static bool VerifyRegionSettings()
        {
            bool regionSettingMatchesInstallationCountry = false;

            string installCountry = Sage.Environment.Sage300ELNETIA.InstallCountry;

            CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;
            // The country is uppercased and stripped of spaces, so "United States", "united
            // states" and "US" all reach the first case and require en-US. The culture comparison
            // also ignores case.
            switch (installCountry.ToUpperInvariant().Replace(" ", ""))
            {
                case "US":
                case "UNITEDSTATES":
                    regionSettingMatchesInstallationCountry = cultureInfo.Name.Equals("en-US", StringComparison.OrdinalIgnoreCase);
                    break;
                case "CANADA":
                    regionSettingMatchesInstallationCountry = cultureInfo.Name.Equals("en-CA", StringComparison.OrdinalIgnoreCase);
                    break;
                case "AUSTRALIA":
                    regionSettingMatchesInstallationCountry = cultureInfo.Name.Equals("en-AU", StringComparison.OrdinalIgnoreCase);
                    break;
                default:
                    regionSettingMatchesInstallationCountry = true;
                    break;
            }

            return regionSettingMatchesInstallationCountry;
        }
    }
}
