using System;
using Sage.AOF;
using Sage.Business.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard {
    public class BBStaticFunctions {
        /// <summary>
        /// This static method returns the Beginning balance mode from the ConfigurationService 
        /// If true the BB mode is active else it is disabled
        /// </summary>
        /// <param name="wSet">Workingset object</param>
        public static bool GetBeginningBalanceMode(WorkingSet wSet) {
            bool isBBModeEnabled = false;
            // A missing service or one of another type leaves the result false, so the mode counts
            // as off.
            if (wSet.Contains("ConfigurationService")) {
                // Get Configuration information.
                ConfigurationService cService = wSet.GetValue("ConfigurationService") as ConfigurationService;
                if (cService != null) {
                    // Reads the flag from the "GeneralSettings" section of the data folder store.
                    isBBModeEnabled = cService.DataFolderSettings.DataStore.GetBooleanValue("GeneralSettings", BBConstants.BEGBALMODESTATUS);
                }
            }
            return isBBModeEnabled;
        }

        public static void SetBeginningBalancesMode(WorkingSet wSet, bool bMode) {
            // With no ConfigurationService in the working set the call does nothing and gives no
            // error.
            if (wSet.Contains("ConfigurationService")) {
                // Get Configuration information.
                ConfigurationService cService = wSet.GetValue("ConfigurationService") as ConfigurationService;
                if (cService != null) {
                    // Writes to the same section and key that GetBeginningBalanceMode reads.
                    cService.DataFolderSettings.DataStore.SetValue("GeneralSettings", BBConstants.BEGBALMODESTATUS, bMode);
                }
            }
        }
    }
}
