using System.Windows.Forms;
using Sage.AOF;
using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.SetupCentral;
using Sage.Windows.Forms.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
  #region Initial Backup page
  /// <summary>
  /// Summary description for Initial Backup.
  /// </summary>
  public class InitialBackup : MakeBackupPage
  {
    private System.ComponentModel.IContainer components = null;

    // Use this when you want to deal with this class trhough the Designer
    private InitialBackup()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="InitialBackup"/> class.
    /// </summary>
    /// <param name="workingSet">The working set.</param>
    public InitialBackup(object workingSet) : base( workingSet)
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // No components are added to the container here, so the base class handles all cleanup.
      base.Dispose(disposing);
    }

    #region Initialization
    /// <summary>
    /// Initializes the control text.
    /// </summary>
    protected override void InitializeControlText()
    {
      // All text items should use this
      if (TxtService != null)
      {
        // Every page text comes from the text service; when it is absent the fields keep their
        // earlier values and only the base setup runs.
        PageText = SharedStaticHelpers.GetPathFromChm(wSet, "BegBalInfo.chm", TxtService.GetText("//InitialBackupPage//PageText"));
        Tip = TxtService.GetText("//InitialBackupPage//InfoTip");
        // The provider file and the file tools task id are set here so that the base backup page
        // has them when it starts its backup task.
        sProviderFile = TxtService.GetText("//InitialBackupPage//ProviderFile");
        sFileToolsTaskId = TxtService.GetText("//InitialBackupPage//FileToolsTaskID");
      }

      // init description penal, etc.
      base.InitializeControlText();
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }
    #endregion
  }
  #endregion
}
