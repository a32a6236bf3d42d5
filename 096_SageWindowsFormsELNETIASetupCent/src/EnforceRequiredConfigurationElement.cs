/*
 * Forces accounting settings the integration depends on, once before the element first activates.
 * It turns off batch totals and changes a Hybrid accounting method to Accrual, then saves the
 * company record. When PR is installed, it disables PRS and PRM if they are currently named. Each
 * step opens its own accounting connection from the working set, and the base result is returned
 * unchanged.
 */
using Sage.Data.AOF;
using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
    public class EnforceRequiredConfigurationElement : NonUIElementsBase
    {
        public EnforceRequiredConfigurationElement(object oWorkingSet)
            : base(oWorkingSet)
        {
        }

        #region overrides

        public override bool OnOneTimePreActivate()
        {
            // The company record is saved before any named file changes, and both finish before
            // base pre-activation runs.
            ConfigureCompanyInfo();
            ConfigureNamedFiles();

            return base.OnOneTimePreActivate();
        }

        #endregion

        #region privates

        private void ConfigureCompanyInfo()
        {
            CompanyInfoServices service = 
                new CompanyInfoServices(SharedStaticHelpers.GetAccountingConnection(WorkingSetReference()));
            ICompanyInfo info = service.GetCompanyInfo();

            // Always cleared, whatever the saved value was.
            info.BatchTotal = false; // We will only provide the AR to system integration

            if (info.AccountingMethod == AccountingMethodEnum.Hybrid)
            {
                info.AccountingMethod = AccountingMethodEnum.Accrual; // Not allowed in ELNETIA
            }
        
            service.SaveCompanyInfo(info);
        }

        private void ConfigureNamedFiles()
        {
            // When PR is not installed, PRS and PRM are left untouched.
            if (ConfigurationCheckUtilities.AppIsInstalled("PR"))
            {
                if (ConfigurationCheckUtilities.FileIsNamed("PRS"))
                {
                    ConfigurationCheckUtilities.EnableNamedFile(SharedStaticHelpers.GetAccountingConnection(WorkingSetReference()), "PRS", false);
                }

                if (ConfigurationCheckUtilities.FileIsNamed("PRM"))
                {
                    ConfigurationCheckUtilities.EnableNamedFile(SharedStaticHelpers.GetAccountingConnection(WorkingSetReference()), "PRM", false);
                }
            }
        }

        #endregion
    }
}
