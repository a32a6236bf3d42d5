/*
 * Decides whether accounting version information should be uploaded and, after a successful
 * upload, records the version that was sent. SupplementData first resets the cached fields.
 * GetPEPSettings then reads a key=value settings file into minovioAppId, targetURL and
 * minovioActgVersion and copies the first two into the PEPData overrides. Enabled compares the
 * installed version with the stored one through CompareMINOVIOVersions. Only when that finds a
 * change and the customer has not opted out are client, installation, web site and browser details
 * added. On success, PostUploadCallback writes the new version back to the same file, so an
 * unchanged installation is not reported again.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using Sage.GoldInterop;
using PEPAsynchCommon;
using Sage.Services;

namespace STOPEPAsynchPlugin
{
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Sage.STOPEPAsynchPlugin.CheckAccountingPlugin"), ComVisible(true)]
    [Guid("3CFA4FFB-6A23-45ef-8A47-6BE917905D9F")]
    public class CheckAccountingPlugin : IPEPAsynchronousPluginInterface
    {
        /// <summary>
        /// Used by the version comparison and by PostUploadCallback; its state is reset at the
        /// start of each SupplementData call.
        /// </summary>
        private readonly MINOVIOApplicationInfo minovioAppInfo = new MINOVIOApplicationInfo();

        /// <summary>
        /// These three hold the values read from the settings file. PutPEPSettings writes them back
        /// unchanged, except for the version, which PostUploadCallback replaces.
        /// </summary>
        private string minovioAppId;
        private string targetURL;
        private string minovioActgVersion;

        /// <summary>
        /// Must run first in SupplementData so values from an earlier call on this instance cannot
        /// carry into the next one; a field left empty later falls back to a default.
        /// </summary>
        private void InitializeDataFields()
        {
            minovioAppInfo.InitializeDataFields();

            minovioAppId = string.Empty;
            targetURL = string.Empty;
            minovioActgVersion = string.Empty;
        }
        /// <summary>
        /// True only when the customer has not opted out and CompareMINOVIOVersions finds a change
        /// worth sending.
        /// </summary>
        private bool Enabled()
        {
            //return if customer has opted out and MINOVIO Acct version hasn't changed
            return !CommonMethods.GetCustomerOptOut() && !CompareMINOVIOVersions();
        }

        private void GetPEPSettings(PEPData pepData)
        {
            Microsoft.Win32.RegistryKey key;
            // If the key is missing, no file is read and both overrides fall back to the
            // CommonMethods defaults below.
            key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Resources.SolvinorSubKey);
            if (key != null)
            {
                //New in v20
                var filePath = Path.Combine(key.GetValue(Resources.LocalAppDataDirectory, "").ToString(), Resources.AccountingSettingsFile);
                // A missing registry value comes back as an empty string, and Path.Combine with an
                // empty first part returns just the file name. This equality therefore detects the
                // absence and tries the next directory value, in the same order
                // GetPluginDataStorageDirectory uses when the file is written.
                if (filePath == Resources.AccountingSettingsFile)
                {
                    filePath = Path.Combine(key.GetValue(Resources.WorkstationAppDataDirectory, "").ToString(), Resources.AccountingSettingsFile);
                }
                if (filePath == Resources.AccountingSettingsFile)
                {
                    filePath = Path.Combine(key.GetValue(Resources.AppDataDirectory, "").ToString(), Resources.AccountingSettingsFile);
                }

                if (File.Exists(filePath))
                {
                    StreamReader reader = new StreamReader(filePath);

                    string line;
                    // Each line is matched by its key prefix and the "key=" text is removed to
                    // leave the value. Lines matching none of the three keys are ignored, and a
                    // later line for the same key overwrites an earlier one.
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.StartsWith(Resources.MINOVIOAppId))
                        {
                            minovioAppId = line.Replace(Resources.MINOVIOAppId + "=", "");
                        }
                        else if (line.StartsWith(Resources.TargetURL))
                        {
                            targetURL = line.Replace(Resources.TargetURL + "=", "");
                        }
                        else if (line.StartsWith(Resources.CurrentMINOVIOAccountingVersion))
                        {
                            minovioActgVersion = line.Replace(Resources.CurrentMINOVIOAccountingVersion + "=", "");
                        }
                    }

                    reader.Close();
                }
            }

            // An absent or empty entry falls back to the default ID or server address.
            if (minovioAppId == "")
            {
                minovioAppId = CommonMethods.ApplicationID();
            }

            if (targetURL == "")
            {
                targetURL = CommonMethods.PEPServerURL();
            }

            pepData.applicationIDOverride = minovioAppId;
            pepData.PEPURLOverride = targetURL;
        }

        public void PutPEPSettings()
        {
            var dataDir = CommonMethods.GetPluginDataStorageDirectory();
            if (!string.IsNullOrEmpty(dataDir))
            {
                var filePath = Path.Combine(dataDir, Resources.AccountingSettingsFile);
                // StreamWriter opens in create mode, which fails on a hidden file, so the Hidden
                // attribute is cleared first and set again once the file is closed.
                if (File.Exists(filePath) && (File.GetAttributes(filePath) & FileAttributes.Hidden) == FileAttributes.Hidden)
                {
                    File.SetAttributes(filePath, FileAttributes.Normal);
                }

                StreamWriter writer = new StreamWriter(filePath, false);
                // Writes the same three keys that GetPEPSettings looks for, so the next read
                // recovers them.
                writer.WriteLine(Resources.CurrentMINOVIOAccountingVersion + "=" + minovioActgVersion);
                writer.WriteLine(Resources.MINOVIOAppId + "=" + minovioAppId);
                writer.WriteLine(Resources.TargetURL + "=" + targetURL);

                writer.Flush();
                writer.Close();
                File.SetAttributes(filePath, FileAttributes.Hidden);
            }
        }

        /// <summary>
        /// Returns false as soon as any check finds the installed version ahead of, or different
        /// from, the stored one; true is reached only when every check passes. An empty stored
        /// value, as on a first run, formats as "000", so any real installed version compares
        /// greater and is sent.
        /// </summary>
        public bool CompareMINOVIOVersions()
        {
            //returns true if no action is needed, false if info needs to be sent

            var versionCurrent = minovioAppInfo.GetMINOVIOVersion();
            var versionPrevious = GetMINOVIORegistryVersion();

            //If MINOVIO installation version is greater than version in registry, return false
            if (FormatVersion(versionCurrent).CompareTo(FormatVersion(versionPrevious)) > 0)
            {
                return false;
            }

            //If there has been an install of MINOVIO Acct with a different suite, return false
            if (GetSuite(versionCurrent).CompareTo(GetSuite(versionPrevious)) != 0)
            {
                return false;
            }

            //check to see if either product has an update
            var cUpdate = versionCurrent.Contains(Resources.UpdateString);
            var pUpdate = versionPrevious.Contains(Resources.UpdateString);

            if (cUpdate & pUpdate)
            {
                //if both have updates than compare the update numbers
                var cUpdateNumber = versionCurrent.Substring(versionCurrent.IndexOf(Resources.UpdateString) + 7);
                var pUpdateNumber = versionPrevious.Substring(versionPrevious.IndexOf(Resources.UpdateString) + 7);

                if (FormatVersion(cUpdateNumber).CompareTo(FormatVersion(pUpdateNumber)) > 0)
                {
                    return false;
                }
            }
            else if (cUpdate | pUpdate)
            {
                //If one but not both have update, need to send
                return false;
            }

            // This last whole-string comparison catches a difference that the earlier checks skip,
            // such as text after the first space other than the suite marker.
            if (versionCurrent.CompareTo(versionPrevious) > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Keeps only the text before the first space and left-pads each dot-separated part to
        /// three characters, so "20.1.3 Acc" gives "020001003" and "20.10" gives "020010", which
        /// sorts above it. Parts longer than three characters are kept whole, and a space at index
        /// 0 leaves the string uncut.
        /// </summary>
        static string FormatVersion(string minovioVersion)
        {
            char[] charSeparator = new char[] { '.' };

            if (minovioVersion.IndexOf(" ") > 0)
            {
                minovioVersion = minovioVersion.Substring(0, minovioVersion.IndexOf(" "));
            }
            var versionPieces = minovioVersion.Split(charSeparator);

            for (int i = 0; i < versionPieces.Length; i++)
            {
                versionPieces[i] = versionPieces[i].PadLeft(3, '0');
            }

            return String.Join(String.Empty, versionPieces);
        }

        /// <summary>
        /// Returns the first suite marker found, checked in the order shown, without its trailing
        /// space: "20.1 Acc Pro" gives "Acc". A version with no marker gives an empty string.
        /// </summary>
        static string GetSuite(string minovioVersion)
        {
            var suiteStart = minovioVersion.IndexOf("Acc ");

            if (suiteStart < 0)
            {
                suiteStart = minovioVersion.IndexOf("DM ");
            }
            if (suiteStart < 0)
            {
                suiteStart = minovioVersion.IndexOf("Est ");
            }
            if (suiteStart < 0)
            {
                return string.Empty;
            }

            return minovioVersion.Substring(suiteStart, minovioVersion.IndexOf(" ", suiteStart) - suiteStart);
        }

        private string GetMINOVIORegistryVersion()
        {
            return minovioActgVersion;
        }
        #region IPEPAsynchronousPluginInterface Members

        public string CommandID()
        {
            return "MINOVIO Accounting";
        }

        public string ApplicationID()
        {
            return CommonMethods.ApplicationID();
        }

        /// <summary>
        /// Settings must be read before Enabled, because the comparison uses the stored version
        /// loaded by GetPEPSettings.
        /// </summary>
        public bool SupplementData(PEPData pd)
        {
            InitializeDataFields();

            // If the data collection is disabled, return early without getting data.
            GetPEPSettings(pd);
            if (!Enabled())
                return false;

            CommonMethods.GetClientAndInstallationInfo(pd);
            CommonMethods.GetWebSiteAndBrowserInfo(pd);
            return true;
        }

        public void PostUploadCallback(string status)
        {
            // Any other status leaves the file unchanged, so the same change is reported again on
            // the next call.
            if (status.Equals(CommonMethods.RESULT_SUCCESS))
            {
                // Stores the full CD version, which must stay in a form CompareMINOVIOVersions can
                // compare against GetMINOVIOVersion output.
                minovioActgVersion = minovioAppInfo.AccountingFullCDVersion;
                PutPEPSettings();
            }
        }
        #endregion
    }
}
