using System.Windows.Forms;
using System.Collections.ObjectModel;

using Sage.Windows.Forms.DataMgmt.Resources;
using Sage.Windows.Forms.DataMgmt.Utils;
using Sage.Windows.Forms.DataMgmt.Login;
using Sage.Windows.Forms.DataMgmt.DataFile;
using Sage.DataMgmtCommon.DbObjs;
using Sage.DataMgmtCommon.Interfaces;
using Sage.Installation.StateMachine;


namespace Sage.Windows.Forms.DataMgmt.Installation
{
  public class InstallationGui : LoginGui, IInstallationGui, IInstallationNotifier
  {
    public InstallationGui()
    {
    }

    public bool GetWindowStatus()
    {
      return FormInvoker.IsActiveThreadObjValid();
    }

    /// <summary>
    /// Does nothing when installation is null. The dialog must be registered under
    /// installation.Name before it is posted, so that its invokes reach the right thread.
    /// </summary>
    public void ShowInstallationWindow(BaseInstallation installation)
    {
      if (installation != null)
      {
        InstallationDlgEx installDlg = new InstallationDlgEx(installation, this);

        // Install a thread-specific FormInvoker for the thread in which 'installation' runs:
        FormInvoker.SetupForm(installation.Name, installDlg);

        // 'installDlg' will invoke using the FormInvoker established just above:
        FormInvoker.PostSafeDialog(installDlg);
      }
    }

    /// <summary>
    /// strongPassword is always assigned, even when the dialog is cancelled, because it is read
    /// from the dialog whatever the result.
    /// </summary>
    public DialogResult ShowInstallationOptionsDlg(string defaultAdminLoginName, out string strongPassword)
    {
      // Give the user a chance to submit the generated password (complex) into memory ...
      PostSafeMessageBox(
        Resources.Login.RememberAdminLoginMsg,
        Resources.Login.RememberAdminLoginCaption,
        MessageBoxButtons.OK,
        MessageBoxIcon.Asterisk
      );

      strongPassword = null;

      SqlExpressInstallationOptionsDlg dlg = new SqlExpressInstallationOptionsDlg(defaultAdminLoginName, this);

      // Blocks until the options dialog closes; the password is read only afterwards.
      DialogResult dlgResult = FormInvoker.PostSafeDialog(dlg);

      strongPassword = dlg.GetStrongPassword();

      return dlgResult;
    }

    /// <param name="totalDatabaseDataFiles"> The various data files that the
    /// database will be partitioned into. </param>
    public DialogResult ShowInstallationFolderBrowserDlg(ref string initialDataFilesFolderPath, Collection<DatabaseDataFiles> totalDatabaseDataFiles)
    {
      DbInstallationFolderBrowserDlg folderDlg = new DbInstallationFolderBrowserDlg(this, initialDataFilesFolderPath, totalDatabaseDataFiles);

      DialogResult dlgResult = FormInvoker.PostSafeDialog(folderDlg);

      if (dlgResult == DialogResult.OK)
      {
        initialDataFilesFolderPath = folderDlg.GetDataFilesFolderPath();
      }

      return dlgResult;
    }
  }
}
