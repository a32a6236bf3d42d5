/*
 * Shows two modal dialogs, one for server login and one for naming a remote server, each set up
 * and posted through FormInvoker; the chosen values are read back only when the dialog returns OK.
 */
using System.Windows.Forms;
using Sage.DataMgmtCommon.DbObjs;
using Sage.DataMgmtCommon.Interfaces;
using Sage.Windows.Forms.DataMgmt.Installation;
using Sage.Windows.Forms.DataMgmt.Network;
using Sage.Windows.Forms.DataMgmt.Utils;

namespace Sage.Windows.Forms.DataMgmt.Login
{
  public class LoginGui : InstallationNotifier, ILoginGui
  {
    public DialogResult ShowServerLoginDlg(LoginOptions loginOptions)
    {
      var dlg = new ServerLoginDlg(loginOptions);
      FormInvoker.SetupForm(dlg.Text, dlg);
      DialogResult rc = FormInvoker.PostSafeDialog(dlg);
      if (rc == DialogResult.OK)
        loginOptions.Connection = dlg.GetConnection();
      return rc;
    }

    public DialogResult ShowRemoteServerDlg(out string remoteServer)
    {
      // Cleared first so that callers get null on Cancel or any other non-OK result.
      remoteServer = null;
      var dlg = new RemoteServerDlg();
      FormInvoker.SetupForm(dlg.Text, dlg);
      DialogResult rc = FormInvoker.PostSafeDialog(dlg);
      if (rc == DialogResult.OK) remoteServer = dlg.GetRemoteServer();
      return rc;
    }
  }
}
