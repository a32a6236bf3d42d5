/*
 * Extends the GUI writer with installer prompts, all marshalled through FormInvoker. The CD check
 * keeps prompting for the media until the files are found or the user cancels.
 */
using System.Collections.Specialized;
using System.Windows.Forms;

using Sage.Windows.Forms.DataMgmt.Utils;
using Sage.DataMgmtCommon;
using Sage.Installation.StateMachine;


namespace Sage.Windows.Forms.DataMgmt.Installation
{
  public class InstallationNotifier : InstallationGuiWriter, IInstallationNotifier
  {
    public bool CheckPathInvokeCD(StringCollection paths, string pleaseInsertLabel, string descriptionLabel)
    {
      DialogResult dlgResult = DialogResult.OK;

      // The first pass runs with OK and shows no dialog, so present files return true at once.
      // After that, the insert dialog reappears each round until Cancel.
      for (; dlgResult != DialogResult.Cancel; dlgResult = FormInvoker.PostSafeDialog(new InsertCDDlg(paths, pleaseInsertLabel, descriptionLabel)))
      {
        if (InsertCDDlg.CheckFilesExist(paths))
        {
          return true;
        }
      }

      // The loop only ends on Cancel, so this returns false.
      return dlgResult == DialogResult.OK;
    }

    public DialogResult PostSafeMessageBox(string message, string caption, MessageBoxButtons button, MessageBoxIcon icon)
    {
      return FormInvoker.PostSafeMessageBox(message, caption, button, icon);
    }
    
    public DialogResult PostSafeDialog(Form dlg)
    {
      return FormInvoker.PostSafeDialog(dlg);
    }

    public void ShowHelp( Control parent)
    {
      ShowHelp( parent, null );
    }

    public void ShowHelp( Control parent, string topic )
    {
      SqlHelp.ShowSqlHelp( parent, true );
    }
  }
}
