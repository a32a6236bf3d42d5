/*
 * Reports the installed estimating version when it differs from the one recorded after the last
 * successful upload. SupplementData resets the fields and reads the stored app ID, target URL and
 * version from a key=value settings file, copying the ID and URL into the PEPData overrides.
 * Enabled then has GetEstVersion find the installed version, and data is sent only when the
 * customer has not opted out and the two strings differ. The version is also added as a custom
 * field. PostUploadCallback saves it on success so the same version is not sent twice.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using PEPAsynchCommon;
using Sage.GoldInterop;
using Sage.Services;

namespace STOPEPAsynchPlugin
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ProgId("Sage.STOPEPAsynchPlugin.CheckEstimatingPlugin"), System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("547DD7A1-92A0-470a-BD1A-4F7196B694C7")]
    public class CheckEstimatingPlugin : IPEPAsynchronousPluginInterface
    {
        readonly MINOVIOApplicationInfo minovioAppInfo = new MINOVIOApplicationInfo();

        private string minovioAppId;
        private string targetURL;
        private string minovioEstVersion;

        /// <summary>
        /// Holds the installed version found by GetEstVersion during the current SupplementData
        /// call; PostUploadCallback copies it into minovioEstVersion.
        /// </summary>
        private string _minovioEstFullCDVersion;

        #region Private utility methods
        /// <summary>
        /// Also clears _minovioEstFullCDVersion, so PostUploadCallback can only store a version
        /// found since the last SupplementData call.
        /// </summary>
        private void InitializeDataFields()
        {
            minovioAppId = string.Empty;
            targetURL = string.Empty;
            minovioEstVersion = string.Empty;
            
            minovioAppInfo.InitializeDataFields();

            _minovioEstFullCDVersion = string.Empty;
        }

        private void GetPEPSettings(PEPData pepData)
        {
            Microsoft.Win32.RegistryKey key;
            key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Resources.SolvinorSubKey);
            if (key != null)
            {
                //New in v20
                var filePath = Path.Combine(key.GetValue(Resources.LocalAppDataDirectory, "").ToString(), Resources.EstimatingSettingsFile);
                // An absent registry value yields an empty string, and Path.Combine then returns
                // only the file name. This check uses that to fall through to the next directory
                // value.
                if (filePath == Resources.EstimatingSettingsFile)
                {
                    filePath = Path.Combine(key.GetValue(Resources.WorkstationAppDataDirectory, "").ToString(), Resources.EstimatingSettingsFile);
                }
                if (filePath == Resources.EstimatingSettingsFile)
                {
                    filePath = Path.Combine(key.GetValue(Resources.AppDataDirectory, "").ToString(), Resources.EstimatingSettingsFile);
                }

                if (File.Exists(filePath))
                {
                    StreamReader reader = new StreamReader(filePath);

                    string line;
                    // Lines are matched by key prefix and the "key=" text is removed. Unknown
                    // lines are skipped, and a later duplicate key overwrites an earlier one.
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
                        else if (line.StartsWith(Resources.CurrentMINOVIOEstimatingVersion))
                        {
                            minovioEstVersion = line.Replace(Resources.CurrentMINOVIOEstimatingVersion + "=", "");
                        }
                    }

                    reader.Close();
                }
            }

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

        /// <summary>
        /// This is exact string equality, so a downgrade or any formatting difference also counts
        /// as a change.
        /// </summary>
        private bool CompareEstVersions()
        {
            //returns true if no action is needed, false if info needs to be sent
            return GetEstVersion() == GetEstRegistryVersion();
        }

        /// <summary>
        /// Also caches the version in _minovioEstFullCDVersion, which SupplementData and
        /// PostUploadCallback rely on, so it must run before either reads it.
        /// </summary>
        private string GetEstVersion()
        {
            minovioAppInfo.GetMINOVIOSuiteVersion();
            //new in v20
            var pm = new ProductManifestLite();
            // The extended entry is tried first, and the standard entry only if that lookup gives
            // null or empty. If both are empty, the cached version stays empty.
            _minovioEstFullCDVersion = pm.GetProductVersion("Solvinor Office", minovioAppInfo.SuiteVersion, "EST_APP_EXTENDED");
            if (string.IsNullOrEmpty(_minovioEstFullCDVersion))
            {
                _minovioEstFullCDVersion = pm.GetProductVersion("Solvinor Office", minovioAppInfo.SuiteVersion, "EST_APP_STANDARD");
            }

            return _minovioEstFullCDVersion;
        }

        private string GetEstRegistryVersion()
        {
            return minovioEstVersion;
        }

        private bool Enabled()
        {
            // If the data collection is disabled, return early without getting data
            return !CommonMethods.GetCustomerOptOut() && !this.CompareEstVersions();
        }

        #endregion

        #region IPEPAsynchronousPluginInterface Members

        public string CommandID()
        {
            return "MINOVIO Estimating";
        }

        public string ApplicationID()
        {
            return CommonMethods.ApplicationID();
        }

        public bool SupplementData(PEPData pd)
        {
            InitializeDataFields();

            GetPEPSettings(pd);
            if (!Enabled())
                return false;

            if (pd.CustomEnvironmentFields == null)
            {
                pd.CustomEnvironmentFields = new System.Collections.Generic.Dictionary<string, string>();
            }
            // Added before the common fields. Dictionary.Add throws on a duplicate key, so no
            // later step may add "EstimatingVersion" as well.
            pd.CustomEnvironmentFields.Add("EstimatingVersion", _minovioEstFullCDVersion);

            CommonMethods.GetClientAndInstallationInfo(pd);
            CommonMethods.GetWebSiteAndBrowserInfo(pd);
            return true;
        }

        private void PutPEPSettings()
        {
            var dataDir = CommonMethods.GetPluginDataStorageDirectory();
            if (!string.IsNullOrEmpty(dataDir))
            {
                var filePath = Path.Combine(dataDir, Resources.EstimatingSettingsFile);
                // Create mode fails on a hidden file, so the Hidden attribute is cleared before
                // writing and restored after closing.
                if (File.Exists(filePath) && (File.GetAttributes(filePath) & FileAttributes.Hidden) == FileAttributes.Hidden)
                {
                    File.SetAttributes(filePath, FileAttributes.Normal);
                }

                StreamWriter writer = new StreamWriter(filePath, false);
                // Writes the keys that GetPEPSettings reads; minovioEstVersion has just been set
                // by PostUploadCallback.
                writer.WriteLine(Resources.CurrentMINOVIOEstimatingVersion + "=" + minovioEstVersion);
                writer.WriteLine(Resources.MINOVIOAppId + "=" + minovioAppId);
                writer.WriteLine(Resources.TargetURL + "=" + targetURL);
                writer.Flush();
                writer.Close();
                File.SetAttributes(filePath, FileAttributes.Hidden);
            }
        }

        public void PostUploadCallback(string status)
        {
            // On any other status nothing is stored, and the version is reported again on the next
            // call.
            if (status.Equals(CommonMethods.RESULT_SUCCESS))
            {
                minovioEstVersion = _minovioEstFullCDVersion;
                PutPEPSettings();
            }
        }

        #endregion
    }
}
