/*
 * Hosts the upgrade control and drives the upgrade. OK is enabled only while some node is checked.
 * Clicking OK registers the checked folders, upgrades them, and then writes their descriptions
 * back, with a wait cursor on the button that finally restores even if a step throws.
 */
using System;
using System.Windows.Forms;

namespace Sage.Minovio.CompanyToolsWinForm
{
    /// <summary>
    /// A dialog for upgrading companies and associated data folders.
    /// </summary>
    public partial class UpgradeCompaniesDialog : Form
    {

        #region Constructors
        public UpgradeCompaniesDialog()
        {
            InitializeComponent();
            // The tree is filled only on Load, so this starts OK disabled;
            // OnSelectionStatusChanged sets it again on every check change.
            btnOk.Enabled = upgradeCompaniesControl.CompanyFoldersSelected();
        }
        #endregion

        #region Methods
        private void OnOK(object sender, EventArgs e)
        {
            try
            {
                // Show the wait cursor.
                this.btnOk.Cursor = Cursors.WaitCursor;

                // Update the folder description.
                if (upgradeCompaniesControl.UpdateCompanyAndFolders())
                {
                    // Call the Pervasive Upgrade method to upgrade the selected folders.
                    PervasiveUpgrade.Upgrade(upgradeCompaniesControl.GetSelectedFolderList(),
                                             "950 Upgrade File Summary.prn", true,false);
                    // Runs after the upgrade, using the path-to-description map that
                    // UpdateCompanyAndFolders filled.
                    upgradeCompaniesControl.UpdateControlFileDescriptions();
                }
            }
            finally
            {
                this.btnOk.Cursor = Cursors.Default;
            }
        }

        private void OnHelp(object sender, EventArgs e)
        {
            helpProvider.ShowFormHelp();
        }

        private void OnSelectionStatusChanged(object sender, EventArgs e)
        {
            btnOk.Enabled = upgradeCompaniesControl.CompanyFoldersSelected();
        }
        #endregion
    }
}
