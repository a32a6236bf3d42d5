/*
 * Uploads client, installation, web site and browser details under a command ID supplied by its
 * creator, whenever the customer has not opted out. Nothing is stored between calls, so
 * PostUploadCallback has no work to do.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using PEPAsynchCommon;
using Sage.GoldInterop;

namespace STOPEPAsynchPlugin
{
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Sage.STOPEPAsynchPlugin.SimpleMessagePlugin"), ComVisible(true)]
    [Guid("84978297-17C2-454F-BBFA-180296807DE0")]
    public class SimpleMessagePlugin : IPEPAsynchronousPluginInterface
    {
        readonly MINOVIOApplicationInfo minovioAppInfo = new MINOVIOApplicationInfo();

        string _commandID;

        /// <summary>
        /// The command ID is fixed for the life of the instance and returned as given by CommandID.
        /// </summary>
        public SimpleMessagePlugin(string commandID)
        {
            _commandID = commandID;
        }

        #region IPEPAsynchronousPluginInterface Members

        public string CommandID()
        {
            return _commandID;
        }

        private void InitializeDataFields()
        {
            minovioAppInfo.InitializeDataFields();
        }

        private bool Enabled()
        {
            //return false if customer has opted out
            return !CommonMethods.GetCustomerOptOut();
        }

        public string ApplicationID()
        {
            return CommonMethods.ApplicationID();
        }

        public bool SupplementData(PEPData pd)
        {
            // Resets minovioAppInfo at the start of each call, before the opt-out check.
            InitializeDataFields();

            // If the data collection is disabled, return early without getting data
            if (!Enabled())
                return false;

            CommonMethods.GetClientAndInstallationInfo(pd);
            CommonMethods.GetWebSiteAndBrowserInfo(pd);
            return true;
        }

        public void PostUploadCallback(string status)
        { }

        #endregion
   }
}
