using System;
using System.Windows.Forms;
using System.Xml;
using Sage.Business.ELNETIA;
using Sage.Windows.Forms.ELNETIA.SetupCentral;
using Sage.Windows.Forms.ELNETIA.Controls;
using Sage.Business.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
    /// <summary>
    /// Interface Settings element, used by the Beginning Balance Assistant.
    /// This activates the interfaces listed in each setup task's configuration for Beginning Balances,
    /// saving the original interface settings the first time Beginning Balances mode is entered.
    /// An interface is activated only:
    /// - If the source product of the current interface is installed
    /// - If the destination product of the current interface is installed (or none is given)
    /// </summary>
    public class BBInterfaceSettings : NonUIElementsBase
    {
        #region Private Data Members
        /// <summary>
        /// Non-UI element: it has no controls, it only changes interface settings when the wizard
        /// reaches it.
        /// </summary>
        private Sage.AOF.WorkingSet _wSet;
        #endregion

        #region Constructors
        public BBInterfaceSettings(object workingSet)
            : base(workingSet)
        {
            _wSet = (Sage.AOF.WorkingSet)base.WorkingSetReference();
        }
        #endregion

        #region Overrides 

        /// <summary>
        /// This function is called before the element is activated. Unless in preview mode,
        /// the interface settings for Beginning Balances are established.
        /// </summary>
        /// <returns>false if initialization failed</returns>
        public override bool OnOneTimePreActivate()
        {
            // No need for interface if we're only doing previewing.
            if (!(bool)_wSet.GetValue("PreviewMode"))
            {
                // Set up all Interfaces based on Beginning Balances
                WaitProgress.ShowDialog(
                    new Sage.Business.Shared.WorkerDelegate(this.InitializeInterfaceSettings),
                    "Establishing interface settings for Beginning Balances");
            }

            // In preview mode the interface settings are left as they are and only base processing
            // runs.
            return base.OnOneTimePreActivate();
        }

        public override bool OnElementActivate()
        {
            return base.OnElementActivate();
        }
        #endregion

        #region Private / Internal Methods
        /// <summary>
        /// Handles setting interfaces for Beginning Balances mode.  Called by WaitProgress via delegate.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">Specialized event parameters</param>
        private void InitializeInterfaceSettings(object sender, Sage.Business.Shared.WorkerEventArgs args)
        {
            // One connection is shared by all reads and activations for the whole loop.
            AppInterfaceServices svcs = new AppInterfaceServices(SharedStaticHelpers.GetAccountingConnection(_wSet));
            Sage.Business.ELNETIA.IAppInterface aif;
            InterfaceSettingsCache iCache = null;
            ConfigurationService _cs = new Sage.Business.ELNETIA.SetupCentral.ConfigurationService();

            // Becomes true only after at least one existing interface has been activated, and only
            // then is the mode flag set.
            bool blnModeChanged = false;        // have we changed the setting?
            bool exists = false;
            // Every setup task is scanned, not only the current one.
            foreach (string taskID in _cs.SetupTasks)
            {
                // We are handling this task, so get it's config information
                XmlNode taskNode = _cs.GetTaskConfiguration(taskID);
                if (taskNode != null)
                {
                    XmlNodeList intFcNodes = taskNode.SelectNodes(".//InterfaceSettings/BegBal/ActivateInterface");
                    if (intFcNodes != null)
                    {
                        foreach (XmlNode node in intFcNodes)
                        {
                            XmlNodeReader intFcSettings = new XmlNodeReader(node);

                            // Move to the current node
                            intFcSettings.MoveToContent();

                            // Any failure for one interface node, such as a missing or bad
                            // CreateEntries or PostingSetting value, is swallowed and the next
                            // node is processed.
                            try
                            {
                                string strSource = intFcSettings["Source"];
                                string strDest = intFcSettings["Dest"];

                                // read config to see which interfaces to activate and save existing settings
                                if ((strSource != null) && (strSource != String.Empty) && SharedStaticHelpers.ApplicationInstalled(_wSet, strSource))
                                {
                                    // A missing or empty Dest is allowed; only a named destination
                                    // product must be installed.
                                    if ((strDest == null) || (strDest == String.Empty) || SharedStaticHelpers.ApplicationInstalled(_wSet, strDest))
                                    {
                                        // Everything has checked out up to this point
                                        // Now we're going to store the original setting for allowing
                                        //  the job cost interface to be activated/deactivated.


                                        // read values
                                        bool blnCreateEntries = XmlConvert.ToBoolean(intFcSettings["CreateEntries"]);
                                        // Enum.Parse is case sensitive here and throws on unknown
                                        // names; that throw is caught below and the node is
                                        // skipped.
                                        PostingSettingEnum postingSetting = (PostingSettingEnum)Enum.Parse(typeof(PostingSettingEnum), intFcSettings["PostingSetting"]);

                                        // get original settings
                                        exists = svcs.GetActiveInterfaceInfo(strSource, strDest, out aif);

                                        // Original settings are saved only while the mode flag is
                                        // still off, so entering the wizard again after the switch
                                        // keeps the first saved values.
                                        if (!BBStaticFunctions.GetBeginningBalanceMode(_wSet))
                                        {
                                            // if we've already handled settings, don't do it again
                                            if (iCache == null)
                                            {
                                                // The cache is created once, on the first qualifying
                                                // interface, and then reused.
                                                iCache = new InterfaceSettingsCache(SharedStaticHelpers.GetAccountingConnection(_wSet));
                                            }

                                            // Store settings since we know that the setup took place,
                                            //  AND only if we've switched from 'normal' mode to 'beg' mode
                                            if (exists)
                                            {
                                                // Only interfaces that already exist are recorded; a
                                                // configured pair with no existing interface is
                                                // neither saved nor activated.
                                                iCache.SaveOriginalInterfaceSettings(taskID,
                                                    aif.SourceApplication,
                                                    aif.DestinationApplication,
                                                    XmlConvert.ToString(aif.CreateEntries),
                                                    aif.PostingSetting.ToString());
                                            }
                                        }

                                        // update interface
                                        if (exists)
                                        {
                                            // exists is reset so a value from an earlier iteration
                                            // cannot carry over if the next lookup throws before
                                            // assigning it.
                                            svcs.ActivateInterface(strSource, strDest, blnCreateEntries, postingSetting, false);
                                            blnModeChanged = true;
                                            exists = false;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            if (blnModeChanged)
            {
                // save setting in akeyval
                if (!BBStaticFunctions.GetBeginningBalanceMode(_wSet))
                {
                    // The mode flag is set last, after all interfaces are processed, so the
                    // save-originals branch above stays active for every interface in this pass.
                    BBStaticFunctions.SetBeginningBalancesMode(_wSet, true);
                    
                }
            }
        }
        #endregion
    }
}
