/*
 * Checks whether the local machine meets the requirements to run. Verify collects every failed
 * hard requirement and throws one InvalidOperationException listing them all. VerifyPerformance
 * only returns its findings and throws nothing for low hardware. The private helpers each read one
 * registry value and turn it into a yes or no.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using AdminUI.Services.Interfaces;
using Microsoft.Win32;
using Sage.Environment;

namespace AdminUI.Services
{
    public class JalroBexEnvironment : IJalroBexEnvironment
    {
        public void Verify()
        {
            // When this global setting is present, every check below is skipped and Verify returns
            // without error.
            if (Sage.GlobalSettings.Application.IsSet("SkipVerifyEnvironment"))
            {
                return;
            }

            // Failures are collected instead of being thrown one at a time, so the user sees every
            // unmet requirement in a single message.
            var errorMessages = new List<string>();

            if (Machine.IsWorkgroup())
                errorMessages.Add("Must be joined to a Windows Domain");
            if (Machine.IsDomainController())
                errorMessages.Add("Must not be a Windows Domain Controller");
            if (!User.InAdministratorsRole())
                errorMessages.Add("Must be started under the security context of a local machine administrator");
            if (!Performance.Is64BitOS)
                errorMessages.Add("Must be on a 64 bit Windows operating system");
            if (!Verify8Dot3CreationIsDisabled())
                errorMessages.Add("NTFS 8.3 file names must be disabled");

            if (errorMessages.Count > 0)
            {
                const string bullet = "\u2022";
                // With two failures, the text is the heading line, a blank line, then two lines
                // each starting with two spaces and a bullet, then a blank line and the closing
                // sentence.
                throw new InvalidOperationException(
                    "JalroBex cannot start because your system does not meet one or more of the following critical requirements:\n\n  " +
                    bullet + " " + string.Join("\n  " + bullet + " ", errorMessages) +
                    "\n\nContact your system administrator for assistance.");
            }
        }

        public Collection<string> VerifyPerformance()
        {
            var errorMessages = new Collection<string>();
            var environment = new EnvironmentService();
            // A missing PerformanceWarning value gives the default 0, which runs the hardware
            // checks. Any non-zero value skips them and returns an empty collection.
            var val = (int) environment.GetRegistryValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Solvinor\Replicator", "PerformanceWarning", 0);
            if (val == 0)
            {
                // For example, 8 cores and 8192 MB of memory produce only the RAM message, because
                // 8192 is below 16384 MB (16 GB).
                if (Performance.NumberOfProcessors < 4)
                    errorMessages.Add("Contain 4 CPU cores");
                if (Performance.PhysicalMemoryInMB < 16384)
                    errorMessages.Add("Have at least 16 GB of RAM");
            }
            return errorMessages;
        }

        private static bool VerifyVISData()
        {
            var result = false;
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Solvinor\General"))
            {
                // The result is true when the VISDATA value is absent from the key.
                result = key.GetValue("VISDATA") == null;
            }
            return result;
        }

        private static bool VerifySage300ELNETIAInstallVersion()
        {
            var result = false;
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Solvinor\OfficeInstalls\Accounting"))
            {
                var value = key?.GetValue("CurrentVersion");
                if (value != null)
                {
                    Version version;
                    // Only a string value can parse. For example, "17.1.0" gives major 17 and
                    // minor 1 and returns true, while "17.2" returns false.
                    if (Version.TryParse(value as string, out version))
                    {
                        if (version.Major == 17 && version.Minor == 1)
                        {
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

        private static bool VerifySage300ELNETIAInstallType()
        {
            var result = false;
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Solvinor\OfficeInstalls\Accounting\17.1.0"))
            {
                var value = key?.GetValue("InstallType") as string;
                // The comparison ignores case, so "server" also matches. A missing key or value
                // leaves the result false.
                if (value?.Equals("SERVER", StringComparison.OrdinalIgnoreCase) ?? false)
                {
                    result = true;
                }
            }
            return result;
        }

        private static bool VerifySage300ELNETIAInstallCountry()
        {
            var result = false;
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Solvinor\OfficeInstalls\Accounting\17.1.0"))
            {
                var value = key?.GetValue("SoftwareCountry") as string;
                // Only the exact string "1" matches. A missing key or a non-string value gives
                // false.
                if (value?.Equals("1", StringComparison.OrdinalIgnoreCase) ?? false)
                {
                    result = true;
                }
            }
            return result;
        }

        private static bool Verify8Dot3CreationIsDisabled()
        {
            var result = false;
            // The 64-bit registry view is requested explicitly, so the result does not depend on
            // the bitness of the process.
            using (var localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                if (localMachine != null)
                {
                    using (var reg = localMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\FileSystem"))
                    {
                        if (reg != null)
                        {
                            var value = reg.GetValue("NtfsDisable8dot3NameCreation");
                            if (value != null)
                            {
                                // The value is unboxed as an int, so it is read as a DWORD. Any
                                // non-zero setting counts as disabled. A missing key or value
                                // leaves false, which makes Verify report the 8.3 error.
                                result = ((int)value) != 0;
                            }
                        }
                    }
                }
            }
            return result;
        }
    }
}
