/*
 * Runs the setup wizard's system configuration check once, on the first activation of this
 * non-visual wizard element. It looks for blocking errors first and looks for warnings only when
 * there are none. Each finding is stored as a resource title in an ordered list and as a
 * title-to-description entry in a hashtable. Those two collections, a heading text, instruction
 * text and a can-continue flag are written into the shared working set, where
 * ConfigurationCheckPage and WelcomePagesWizard read them. When nothing is found, the page's
 * properties object, taken from the working set, is marked Disabled instead.
 */
using Sage.Business.ELNETIA;
using Sage.ELNETIA.GeneralLedger.Public;
using Sage.Windows.Forms.Controls.WizardComponent;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
    public class ConfigurationCheckElement : NonUIElementsBase
	{
        /// <summary>
        /// Ensures the check runs only on the first activation. Later activations go straight to
        /// the base call, and the working-set values stored the first time stay in place.
        /// </summary>
        bool _bActivated;
        SetupCentralResources _resources = new SetupCentralResources();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="oWorkingSet">Working Set</param>
        public ConfigurationCheckElement(object oWorkingSet) : base(oWorkingSet)
        {
        }

        public override bool OnElementActivate()
        {
            if (_bActivated == false)
            {
                _bActivated = true;
                // The checks query the accounting connection, so a wait cursor is shown while they
                // run and the previous cursor is put back afterwards.
                System.Windows.Forms.Cursor originalCursor = System.Windows.Forms.Cursor.Current;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                Sage.AOF.WorkingSet ws = WorkingSetReference();
                System.Collections.Hashtable errorAndWarningCollection = new System.Collections.Hashtable();
                System.Collections.Specialized.StringCollection orderedErrorsAndWarnings = new System.Collections.Specialized.StringCollection();
                
                // Errors take precedence over warnings. If any error is found, HasWarnings is
                // never called, so the lists hold errors only and the page shows the error heading
                // and instructions.
                bool bContainsErrors = HasErrors(orderedErrorsAndWarnings, errorAndWarningCollection);
                bool bContainsWarnings = false;
                if (bContainsErrors == false)
                {
                    bContainsWarnings = HasWarnings(orderedErrorsAndWarnings, errorAndWarningCollection);
                }

                // The working-set keys are written only when something was found. In that case,
                // ConfigurationCheck_CanContinue is true only when every finding is a warning.
                if (bContainsErrors || bContainsWarnings)
                {
                    ws.SetValue("ConfigurationCheckWarningErrorText", GetErrorWarningLabelText(bContainsErrors, bContainsWarnings));
                    ws.SetValue("ConfigurationCheckInstructions", GetInstructions(bContainsErrors, bContainsWarnings));
                    ws.SetValue("ConfigurationCheckSortedWarningKeys", orderedErrorsAndWarnings);
                    ws.SetValue("ConfigurationCheckWarnings", errorAndWarningCollection);
                    ws.SetValue("ConfigurationCheck_CanContinue", !bContainsErrors);
                }
                else
                {
                    //Disable the element
                    WizardElementProperties element;
                    // WelcomePagesWizard adds this key in its constructor. The null check covers a
                    // working set that lacks it.
                    element = (WizardElementProperties) ws.GetValue("ConfigurationCheckPageProperties");
                    if (element != null)
                    {
                        element.ActiveElement = GlobalEnums.ActiveElementEnum.Disabled;
                    }
                }

                System.Windows.Forms.Cursor.Current = originalCursor;
            }
            return base.OnElementActivate();
        }

        /// <summary>
        /// Returns the error instructions if there are errors, otherwise the warning instructions,
        /// otherwise an empty string. The caller only uses it when one of the flags is true.
        /// </summary>
        private string GetInstructions(bool bHasErrors, bool bHasWarnings)
        {
            string instructions = "";

            if (bHasErrors)
            {
                instructions = _resources.GetText("//ConfigurationCheck/Errors/Instructions");
            }
            else if (bHasWarnings)
            {
                instructions = _resources.GetText("//ConfigurationCheck/Warnings/Instructions");
            }

            return instructions;					
        }

        /// <summary>
        /// Uses the same precedence as GetInstructions to pick the heading shown above the list.
        /// </summary>
        private string GetErrorWarningLabelText(bool bHasErrors, bool bHasWarnings)
        {
            string label = "";

            if (bHasErrors)
            {
                label = _resources.GetText("//ConfigurationCheck/Errors/Text");
            }
            else if (bHasWarnings)
            {
                label = _resources.GetText("//ConfigurationCheck/Warnings/Text");
            }

            return label;
        }
        
        /// <summary>
        /// Builds both resource keys from one base path. For example,
        /// "//ConfigurationCheck/Errors/GLNotInstalled" reads its title from
        /// ".../GLNotInstalled/Title" and its description from ".../GLNotInstalled/Description".
        /// The title is both the display text and the hashtable key. If two findings share a title,
        /// the list holds it twice but the table keeps only the last description.
        /// </summary>
        private void AddWarning(string xPathToWarning, System.Collections.Specialized.StringCollection orderedErrorsAndWarnings, System.Collections.Hashtable errorsAndWarnings)
        {
            string warningTitle = _resources.GetText(string.Format("{0}/Title", xPathToWarning));
            orderedErrorsAndWarnings.Add(warningTitle);
            errorsAndWarnings[warningTitle] = _resources.GetText(string.Format("{0}/Description", xPathToWarning));
        }        

        /// <summary>
        /// Runs every check rather than stopping at the first, so several errors can be reported
        /// together. The GLM master-file check is only made when GL is installed. If GL and AP are
        /// both missing, two errors are added.
        /// </summary>
        private bool HasErrors(System.Collections.Specialized.StringCollection orderedErrorsAndWarnings, System.Collections.Hashtable errorsAndWarnings)
        {
            bool condtionExists = false;

            bool glIsInstalled = ConfigurationCheckUtilities.AppIsInstalled("GL");
            if (glIsInstalled == false)
            {
                condtionExists = true;
                AddWarning("//ConfigurationCheck/Errors/GLNotInstalled", orderedErrorsAndWarnings, errorsAndWarnings);
            }
            
            bool apIsInstalled = ConfigurationCheckUtilities.AppIsInstalled("AP");
            if (apIsInstalled == false)
            {
                condtionExists = true;
                AddWarning("//ConfigurationCheck/Errors/APNotInstalled", orderedErrorsAndWarnings, errorsAndWarnings);
            }
            
            if (glIsInstalled)
            {
                if (ConfigurationCheckUtilities.FileExists("MASTER", "GLM"))
                {
                    condtionExists = true;
                    AddWarning("//ConfigurationCheck/Errors/GLMExists", orderedErrorsAndWarnings, errorsAndWarnings);
                }
            }

            return condtionExists;
        }

        /// <summary>
        /// Runs four independent checks and records each one that fails, in a fixed order that
        /// becomes the display order. The named-file check for PRS or PRM applies only when PR is
        /// installed.
        /// </summary>
        private bool HasWarnings(System.Collections.Specialized.StringCollection orderedErrorsAndWarnings, System.Collections.Hashtable errorsAndWarnings)
        {
            bool condtionExists = false;

            if (ValidAccountingMethod() == false)
            {
                condtionExists = true;
                AddWarning("//ConfigurationCheck/Warnings/UnsupportedAccountingMethod", orderedErrorsAndWarnings, errorsAndWarnings);
            }

            if (ValidBatchSetting() == false)
            {
                condtionExists = true;
                AddWarning("//ConfigurationCheck/Warnings/UnsupportedBatchSetting", orderedErrorsAndWarnings, errorsAndWarnings);
            }

            bool prIsInstalled = ConfigurationCheckUtilities.AppIsInstalled("PR");
            if (prIsInstalled)
            {
                if (ConfigurationCheckUtilities.FileIsNamed("PRS") || ConfigurationCheckUtilities.FileIsNamed("PRM"))
                {
                    condtionExists = true;
                    AddWarning("//ConfigurationCheck/Warnings/NamedFiles", orderedErrorsAndWarnings, errorsAndWarnings);
                }
            }


            if (AccountFormatIsSpecified())
            {
                condtionExists = true;
                AddWarning("//ConfigurationCheck/Warnings/AccountFormatAlreadySpecified", orderedErrorsAndWarnings, errorsAndWarnings);
            }

            return condtionExists;
        }

        /// <summary>
        /// Reads the company's accounting method. Every method except AccrualCash counts as valid.
        /// </summary>
        private bool ValidAccountingMethod()
        {
            CompanyInfoServices cis = new CompanyInfoServices(SharedStaticHelpers.GetAccountingConnection(WorkingSetReference()));
            AccountingMethodEnum accountingMethod = cis.GetCompanyInfo().AccountingMethod;

            // Accrual cash basis is not supported
            return accountingMethod != AccountingMethodEnum.AccrualCash;
        }

        /// <summary>
        /// Batch settings are accepted only when BatchTotal is false on the company info.
        /// </summary>
        private bool ValidBatchSetting()
        {
            CompanyInfoServices cis = new CompanyInfoServices(SharedStaticHelpers.GetAccountingConnection(WorkingSetReference()));

            return cis.GetCompanyInfo().BatchTotal == false;
        }

        /// <summary>
        /// Treats the account format as already specified when the format sections for the account
        /// custom field code include at least one section numbered above zero. A null table or no
        /// matching rows counts as not specified.
        /// </summary>
        private bool AccountFormatIsSpecified()
        {
            FormattingService formattingService = new FormattingService(SharedStaticHelpers.GetAccountingConnection(WorkingSetReference()));
            System.Data.DataTable dt = formattingService.GetSectionsForFieldCode(GLServiceConstants.AccountCustomFieldCode);

            bool accountFormatSpecified = false;
            if (dt != null)
            {
                // DataTable.Select with the filter "Section>0" returns the rows whose Section
                // column is greater than zero.
                System.Data.DataRow[] rows = dt.Select("Section>0");
                if (rows != null)
                {
                    accountFormatSpecified = (rows.Length > 0);
                }
            }
            return accountFormatSpecified;
        }
	}
}
