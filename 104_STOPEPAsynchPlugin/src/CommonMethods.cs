using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Net;
using System.Net.NetworkInformation;
using PEPAsynchCommon;
using Sage.GoldInterop;
using Microsoft.Web.Administration;
using System.IO;
using System.Collections.Generic;

namespace STOPEPAsynchPlugin
{
	/// <summary>
    /// Contains generic routines (not tied to a particular Sage product) that would be useful when
    /// performing PEP audits and surveys.  In addition, it contains common definitions and methods 
    /// used by all MINOVIO products.
    /// </summary>
    class CommonMethods
	{
        /// <summary>
        /// LoadLibrary is used to obtain the DLL directory for this executable (initialized recently enough for ATK).
        /// Dynamic linking for loading the module is used during an Atlas Toolkit update which does not allow static linking to DLL's
        /// because any static link would prevent removal of the DLL (if already linked) and prevent symbols from being loaded
        /// </summary>
        [DllImport("kernel32.dll")] public static extern IntPtr LoadLibrary(string dllToLoad);

        /// <summary>
        /// FreeLibrary disconnects the loaded DLL. If the DLL module reference count (usage) goes to zero, the DLL can be uninstalled.
        /// You can test that the DLL is loaded before making the call to free the library.
        /// </summary>
        [DllImport("kernel32.dll")] public static extern IntPtr FreeLibrary(IntPtr libraryPointer);

        /// <summary>
        /// Returns true if data collection is disabled. This routine
        /// is shared by all STOs, because any can disable the collection.
        /// </summary>
		public static bool GetCustomerOptOut()
		{
            // Defaults to the evaluate value, so a missing or empty preference means not opted
            // out.
            string customerOptOut = XPref.XPREF_PEP_EVALUATE;

            //This way of reading the preference yields the same result as the
            //previous, where XPrefMaintain.CMaintain was instantiated,
            //and the call was made to GetPreference(), but now it's been
            //modified so it's static, and we no longer have to call it that way.
            //We've noticed a long delay in making that call on a multi-core machine
            //that may be due to some security setting in Windows because no security
            //setting was being altered at that time.
            string optOutPref = tsxCore.GetPreference(tsxCore.PrefLocation.PREF_LOCATION_SYSTEM, XPref.XPREF_TSPREF, XPref.XPREF_PEP_OPT_OUT);
            if (!string.IsNullOrEmpty(optOutPref))
            {
                optOutPref = optOutPref.Trim();
                customerOptOut = optOutPref;
            }

            // Only an exact match with the decline value counts as opted out, after trimming
            // whitespace.
            return customerOptOut == XPref.XPREF_PEP_DECLINE;
		}

        /// <summary>
        /// Returns the Application ID used by AMX.  This value is dependent upon
        /// the product. Pricing and Estimating products will call the methods
        /// in this class to supplement the data they are providing to PEP.
        /// </summary>
        /// <returns>Application ID used by the product.</returns>
        public static string ApplicationID()
        {
            return "YOUR_PEP_APPLICATION_ID";
        }

        /// <summary>
        /// The URL of the PEPServer is added to servers through the TPP
        /// file, available from regional product managers.  By default,
        /// all servers supply a URL to the north america server.
        /// </summary>
        public static string PEPServerURL()
        {
           return @"https://na.pep.services.example/pepwebservice.asmx"; 
        }

        /// <summary>
        /// The account balance can contain & because the account name could contain one.
        /// When uploading the account balance, convert & to " and " to prevent problems. 
        // '&#x0;', backslash, apostrophe, and 2 consecutive spaces may contain problem substrings for the report.
        //   stripped any for robustness. 
        /// </summary>
        /// <param name="inString">The string that may contain problem substrings</param>
        public static string StripProblemSubstrings(string inString)
        {
            // Order matters: "&amp;" and "&#x0;" are replaced before the bare "&", otherwise their
            // ampersand would be rewritten first and they would no longer match. Backslash becomes
            // an apostrophe and is then removed with the other apostrophes. A single pass only
            // collapses one level of double spaces.
            return inString.Replace("&amp;", " and ").Replace("&#x0;", " and ").Replace("&", " and ").Replace('\\', '\'').Replace("'", "").Replace("  ", " ");
        }

        public static string RESULT_SUCCESS = "UPLOAD_OK";

        /// <summary>
        /// The installation type determine which id to use from the suite software
        /// control object.  The PEP web service only collects off the workstation
        /// __or__ the server, not both.
        /// Replicates logic found in the resource key.  The below is only done
        /// in the event that the registry is missing. (Server is supposed to
        /// write 'Server' and nothing is happening, so seems resource key isn't
        /// being exposed.)
        /// </summary>
        public static void GetClientAndInstallationInfo(PEPData pd)
        {
            // Servers read client data locally; other installs fetch registration data from the
            // server.
            var installationType = MINOVIOApplicationInfo.GetServerOrWorkStation();

            // Callers may pass a PEPData with no custom fields, so the dictionary is created on
            // demand.
            if (pd.CustomEnvironmentFields == null)
            {
                pd.CustomEnvironmentFields = new Dictionary<string, string>();
            }

            MINOVIOApplicationInfo minovioAppInfo = new MINOVIOApplicationInfo();

            if (installationType == "Server")
            {
                pd.SageIdentityCustomerID = minovioAppInfo.GetMINOVIOClientId();
                // ClientId is recorded before the numeric check, so the raw id is kept even when
                // the identity fields are cleared below.
                pd.CustomEnvironmentFields.Add("ClientId", pd.SageIdentityCustomerID);
                try
                {
                    // The result is discarded; the call only tests that the id is a 64-bit
                    // integer. A non-numeric id gives Atlas id "0" and an empty customer id. An
                    // overflowing value throws OverflowException, which this catch does not
                    // handle.
                    Convert.ToInt64(pd.SageIdentityCustomerID);
                    pd.SageIdentityAtlasID = pd.SageIdentityCustomerID;
                }
                catch (FormatException)
                {
                    pd.SageIdentityAtlasID = "0";
                    pd.SageIdentityCustomerID = string.Empty;
                }

                pd.SageIdentityUserID = "";

                pd.CustomEnvironmentFields.Add("ClientName", minovioAppInfo.GetMINOVIOClientName());
                pd.CustomEnvironmentFields.Add("Version", minovioAppInfo.GetMINOVIOVersion());

                pd.SageIdentityProductKey = "";
            }
            else
            {
                // The return value is unused; the call fills state on minovioAppInfo, such as
                // AccountingFullCDVersion read below.
                minovioAppInfo.GetMINOVIOVersion();                
                minovioAppInfo.GetClientDataFromServer();
                pd.CustomEnvironmentFields.Add("ClientId", minovioAppInfo.RegistrationNumber);
                pd.SageIdentityCustomerID = minovioAppInfo.RegistrationNumber;
                try
                {
                    Convert.ToInt64(pd.SageIdentityCustomerID);
                    pd.SageIdentityAtlasID = pd.SageIdentityCustomerID;
                }
                catch (FormatException)
                {
                    pd.SageIdentityAtlasID = "0";
                    pd.SageIdentityCustomerID = string.Empty;
                }

                pd.SageIdentityUserID = "";
                pd.CustomEnvironmentFields.Add("ClientName", minovioAppInfo.RegistrationName);
                pd.CustomEnvironmentFields.Add("Version", minovioAppInfo.AccountingFullCDVersion);
                pd.SageIdentityProductKey = "";
            }

            // All keys here are added with Add, so this must not run twice on the same PEPData.
            pd.CustomEnvironmentFields.Add("InstallType", installationType);
        }

        /// <summary>
        /// Expects CustomEnvironmentFields to exist already; GetClientAndInstallationInfo creates
        /// it, so that call comes first.
        /// </summary>
        public static void GetWebSiteAndBrowserInfo(PEPData pd)
        {
            pd.CustomEnvironmentFields.Add("WebServer", GetWebServer());

            //If IIS is not present, calling WebSiteMethods.GetWebSites, runs the risk of 
            // dumping lots of messages to the end user.
            IntPtr libraryPointer = LoadLibrary(System.Environment.GetEnvironmentVariable("SystemRoot") + "\\system32\\inetsrv\\Microsoft.Web.Administration.dll");
            if (libraryPointer != IntPtr.Zero)
            {
                FreeLibrary(libraryPointer);
                pd.CustomEnvironmentFields.Add("DefaultWebSite", WebSiteMethods.GetWebSites(WebSiteMethods.WebsiteType.Default));
                pd.CustomEnvironmentFields.Add("OtherWebSites", WebSiteMethods.GetWebSites(WebSiteMethods.WebsiteType.Other));
            }
            else
            {
                pd.CustomEnvironmentFields.Add("DefaultWebSite", "Not found");
                pd.CustomEnvironmentFields.Add("OtherWebSites", "Not found");
            }
            pd.CustomEnvironmentFields.Add("DefaultWebBrowser", GetWebBrowserInfo(BrowserCheckType.Default));
            pd.CustomEnvironmentFields.Add("InstalledWebBrowsers", GetWebBrowserInfo(BrowserCheckType.Installed));
        }
        
        /// <summary>
        /// Returns the installed webserver in the format "Web server name and version"
        /// eg "Microsoft-IIS/6.0" OR the value "Not installed"
        /// </summary>
        /// <returns>Returns the installed webserver in the format "Web server name and version"
        /// eg "Microsoft-IIS/6.0" OR the value "Not installed"</returns>
        private static string GetWebServer()
        {
            // Probes the local machine over HTTP; an error response still counts as a running
            // server.
            string machineName = Environment.ExpandEnvironmentVariables("http://%COMPUTERNAME%/");
            if (IsWebServerRunning(machineName))
            {
                return GetWebServerType(machineName);
            }
            else
            {
                return @"Not installed";
            }
        }

        //Default check type replicates (without the error handling)
        //  "Software\Clients\StartMenuInternet" -> "200" ->
        //  "shell\open\command"
        private const string BROWSER_KEY = @"Software\Clients\StartMenuInternet";
        public enum BrowserCheckType
        {
            Default,
            Installed
        }

        /// <summary>
        /// Uses registry key to find the default web browser's name --and if requested all installed
        /// browsers and versions.  Records data in the format:
        // XXX:1.0; YYY:2.0;
        /// </summary>
        /// <returns>Browser information</returns>
        private static string GetWebBrowserInfo(BrowserCheckType checkType)
        {
            var ret = string.Empty;
            // Per-user browser registration wins; machine-wide is used when the user key is
            // missing or empty.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(BROWSER_KEY);
            if ((key == null) || (key.SubKeyCount == 0))
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(BROWSER_KEY);

            if (key != null && key.SubKeyCount != 0)
            {
                //Application name of default web browser
                if (checkType == BrowserCheckType.Default)
                    ret = key.GetValue("", string.Empty).ToString();
                else if (checkType == BrowserCheckType.Installed)
                {
                    //Get the file version for all installed browsers
                    //Example registry structure...
                    //Internet Explorer
                    //	shell
                    //		open
                    //			command
                    //				(Default)	REG_SZ	"c:\Program Files\Internet Explorer\IEXPLORE.EXE"

                    foreach (string subkey in key.GetSubKeyNames())
                    {
                        string regKey = subkey + @"\shell\open\command";
                        Microsoft.Win32.RegistryKey key1 = key.OpenSubKey(regKey);

                        //Internet Explorer may not have open command subkey
                        if (key1 != null)
                        {
                            string rKey = key1.GetValue("", string.Empty).ToString();
                            //this value is wrapped in double quotes whereas file is not
                            rKey = rKey.Replace("\"", "");
                            try
                            {
                                System.Diagnostics.FileVersionInfo additionalInformation = System.Diagnostics.FileVersionInfo.GetVersionInfo((string)rKey);
                                // Entries accumulate as "name: version; " with a trailing
                                // separator.
                                ret = ret + subkey + ": " + additionalInformation.FileVersion.ToString() + "; ";
                            }
                            catch (System.Exception)
                            {
                                ret = ret + subkey + ": " + "Unknown" + "; ";
                            }
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Checks is web server is running
        /// </summary>
        static bool IsWebServerRunning(string url)
        {
            // Any HTTP response, including an error status, counts as running; only failures
            // without a response return null.
            return GetFromUrl(url) != null;
        }

        /// <summary>
        /// Gets the running web server type
        /// </summary>
        private static string GetWebServerType(string url)
        {
            string serverType = string.Empty;

            System.Net.HttpWebResponse myHttpWebResponse = GetFromUrl(url);
            if (myHttpWebResponse != null)
            {
                serverType = myHttpWebResponse.Server;
            }

            return serverType;
        }

        /// <summary>
        /// Helper function for web server usage.
        /// </summary>
        private static HttpWebResponse GetFromUrl(string url)
        {
            HttpWebResponse response = null;
            try
            {
                // create web request
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                // get web response
                response = (HttpWebResponse)request.GetResponse();
                // abort connection
                request.Abort();
            }
            catch (WebException ex)
            {
                // we don't want the exception, as the exception is expected if the domain is not 
                // hosting any website
                // what we want is the exception response
                response = (HttpWebResponse)ex.Response;
            }
            return response;
        }

        /// <summary>
        /// Gets TPP local or agent installation directory
        /// This is hardcoded from the checks that MINOVIO's Est application
        /// uses for determining the choice between LocalAppDataDirectory / WorkstationAppDataDirecotry / AppDataDirectory
        /// If no option found, returns empty string
        /// </summary>
        public static string GetPluginDataStorageDirectory()
        {
            string dataDirectory = string.Empty;
            Microsoft.Win32.RegistryKey solvinorKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Resources.SolvinorSubKey);

            if (solvinorKey != null)
            {
                /* try local first */
                dataDirectory = solvinorKey.GetValue(Resources.LocalAppDataDirectory, string.Empty).ToString();

                /* if local wasn't found, try Workstation */
                if (string.IsNullOrEmpty(dataDirectory))
                {
                    dataDirectory = solvinorKey.GetValue(Resources.WorkstationAppDataDirectory, string.Empty).ToString();
                }

                /* if no location found, try estimating */
                if (string.IsNullOrEmpty(dataDirectory))
                {
                    dataDirectory = solvinorKey.GetValue(Resources.AppDataDirectory, string.Empty).ToString();
                }
            }

            return dataDirectory;
        }
    }
}
