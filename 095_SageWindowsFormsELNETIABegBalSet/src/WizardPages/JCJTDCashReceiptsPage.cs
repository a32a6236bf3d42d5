using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Sage.AOF;
using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.SetupCentral;
using Sage.Windows.Forms.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
  /// <summary>
  /// Summary description for JCJTDCashReceipts.
  /// </summary>
  public class JCJTDCashReceiptsPage : UIElementsBase
  {
    private System.ComponentModel.Container components = null;
    private Sage.AOF.WorkingSet _wSet;
    private string _sProviderFile;
    private string _sEnterCashReceiptsTaskId;
    private Sage.Windows.Forms.ELNETIA.SetupCentral.CommonPagePlugin pagePlugin;
    private string _sBillingSummaryTaskXml;
    /// <summary>
    /// Warning setting saved on activate and restored on deactivate, kept between the two calls.
    /// </summary>
    private string _sInterfaceWarnings;

    // Use this when you want to deal with this class trhough the Designer
    private JCJTDCashReceiptsPage()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="JCJTDCashReceiptsPage"/> class.
    /// </summary>
    /// <param name="workingSet">The working set.</param>
    public JCJTDCashReceiptsPage(Object workingSet) : base(workingSet)
    {
      // The working set is kept because the task handlers hand it to the tasks they start.
      _wSet = this.WorkingSetReference();

      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    #region Activation/Close
    /// <summary>
    /// Method is called just after the UIElement has activated and is now 
    /// the current element.
    /// </summary>
    public override bool OnElementActivate()
    {
      // Disable Job Cost Interface Warning
      _sInterfaceWarnings = SharedStaticHelpers.DisableInterfaceWarning("JC");
      // Interface warnings are turned off before the base activation so entering cash receipts
      // here raises no job cost interface prompts.
      return base.OnElementActivate();
    }
    /// <summary>
    /// Method is called just after the UIElement has deactivated and is no
    /// longer the current element.
    /// </summary>
    /// <param name="eDirection">The navigation direction by the user</param>
    /// <returns>true to continue the deactivation, false to stay on the current element</returns>
    public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
    {
      // The saved setting is restored on every deactivation, in either direction, before the base
      // decides whether to leave.
      SharedStaticHelpers.RestoreInterfaceWarningOption("JC", _sInterfaceWarnings);
      return base.OnElementDeactivate(eDirection);
    }

    /// <summary>
    /// This occurs each time the page is brought up.
    /// </summary>
    /// <returns>true to continue with the activation process, false to cancel</returns>
    public override bool OnOneTimePreActivate()
    {
      // Text and task ids load before base pre-activation; without a text service the handlers
      // return null ids.
      InitializeControlText();
      return base.OnOneTimePreActivate();
    }
    /// <summary>
    /// This method will be called only one time when the UIElement
    /// is being activated. It will be called each time a project is opened.
    /// Use this method to decide whether or not you want this element (page) 
    /// to be skipped during wizard navigation.
    /// </summary>
    /// <returns>true if the element should be activated otherwise false</returns>
    public override bool OnOneTimeInitialization()
    {
      return base.OnOneTimeInitialization();
    }
    #endregion

    #region Cleanup
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // The plugin is disposed here because it is not registered in the components container.
        pagePlugin.Dispose();
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Initialization
    // This sets the page's text: description, tool tips and plugin text.
    // 
    // It also sets text from tasks' xml to appropriate variables.
    private void InitializeControlText()
    {
      TextService tsTextService = _wSet.GetValue("TextService") as TextService;
      if (tsTextService != null)
      {
        pagePlugin.MainTaskButtonText = tsTextService.GetText("//JCPages//JTDCashReceipts//ECRButtonText");
        pagePlugin.VerificationGroupTitle = tsTextService.GetText("//JCPages//JTDCashReceipts//Verification//GroupBoxTitle");
        pagePlugin.VerificationLabel1AsRtf = tsTextService.GetText("//JCPages//JTDCashReceipts//Verification//BSText");
        pagePlugin.VerficationButton1Text = tsTextService.GetText("//JCPages//JTDCashReceipts//Verification//BSButtonText");
        pagePlugin.VerificationLabel2AsRtf = tsTextService.GetText("//JCPages//JTDCashReceipts//Verification//CorrectiveText");
        _sProviderFile = tsTextService.GetText("//JCPages//JTDCashReceipts//ProviderFile");
        _sEnterCashReceiptsTaskId = tsTextService.GetText("//JCPages//JTDCashReceipts//ECRTaskID");
        // This page uses its own key under JTDCashReceipts for the billing summary report, which
        // is separate from the billings page key.
        _sBillingSummaryTaskXml = SharedStaticHelpers.GetTaskXML(_wSet, tsTextService.GetText("//JCPages//JTDCashReceipts//Verification//BSTaskXmlKey"));

        this.Description = tsTextService.GetText("//JCPages//JTDCashReceipts//PageDescription");

        // The tip window needs a full file path to the help file, while the screen text uses a
        // path inside the help file.
        string BegBalHelp = Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, "BegBalInfo.chm");

        pagePlugin.MainTipControl.TipWindowFilePath = BegBalHelp;
        pagePlugin.MainTipControl.TipWindowHelpPage = SharedStaticHelpers.GetPageUrlWithoutPath(_wSet, tsTextService.GetText("//JCPages//JTDCashReceipts//PageSteps"));

        pagePlugin.ScreenTextControl.SetHtmlFileSource(SharedStaticHelpers.GetPathFromChm(_wSet, "BegBalInfo.chm", tsTextService.GetText("//JCPages//JTDCashReceipts//PageText")));
      }
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.pagePlugin = new Sage.Windows.Forms.ELNETIA.SetupCentral.CommonPagePlugin();
      this.SuspendLayout();
      // 
      // pagePlugin
      // 
      this.pagePlugin.Dock = System.Windows.Forms.DockStyle.Top;
      this.pagePlugin.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.pagePlugin.Location = new System.Drawing.Point(0, 0);
      this.pagePlugin.MainTaskButtonText = "";
      this.pagePlugin.Name = "pagePlugin";
      this.pagePlugin.ShowEntryTip1 = false;
      this.pagePlugin.ShowEntryTip2 = false;
      this.pagePlugin.ShowMainEntryTip = true;
      this.pagePlugin.ShowVerificationGroup = true;
      this.pagePlugin.ShowVerifyButton1 = true;
      this.pagePlugin.ShowVerifyButton2 = false;
      this.pagePlugin.Size = new System.Drawing.Size(520, 296);
      this.pagePlugin.TabIndex = 0;
      this.pagePlugin.VerficationButton1Text = "";
      this.pagePlugin.VerficationButton2Text = "";
      this.pagePlugin.VerificationGroupTitle = "";
      this.pagePlugin.VerificationLabel1 = "";
      this.pagePlugin.VerificationLabel1AsRtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}}\r\n" +
      "{\\*\\generator Riched20 5.40.11.2212;}\\viewkind4\\uc1\\pard\\fs17\\par\r\n}\r\n\0";
      this.pagePlugin.VerificationLabel2 = "";
      this.pagePlugin.VerificationLabel2AsRtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}}\r\n" +
      "{\\*\\generator Riched20 5.40.11.2212;}\\viewkind4\\uc1\\pard\\fs17\\par\r\n}\r\n\0";
      this.pagePlugin.MainTaskButtonClicked += new Sage.Windows.Forms.ELNETIA.SetupCentral.TaskInvokerEventHandler(this.OnEnterCashReceipts);
      this.pagePlugin.VerificationButton1AsReportTask += new Sage.Windows.Forms.ELNETIA.SetupCentral.ReportTaskInvokerEventHandler(this.OnBillingSummary);
      // 
      // JCJTDCashReceiptsPage
      // 
      this.Controls.Add(this.pagePlugin);
      this.Name = "JCJTDCashReceiptsPage";
      this.Size = new System.Drawing.Size(520, 296);
      this.ResumeLayout(false);

    }
    #endregion

    #region Task Event Handlers
    /// <summary>
    /// Supplies the working set, provider file and task id the plugin needs to start cash receipt
    /// entry.
    /// </summary>
    private void OnEnterCashReceipts(out Sage.AOF.WorkingSet wSet, out string sProviderFile, out string sTaskID)
    {
      // set task id for task
      wSet = _wSet;
      sProviderFile = _sProviderFile;
      sTaskID = _sEnterCashReceiptsTaskId;
    }
    /// <summary>
    /// Supplies the report task XML resolved during text setup; it is null if that setup never ran.
    /// </summary>
    private void OnBillingSummary(out Sage.AOF.WorkingSet wSet, out string sTaskXml)
    {
      // set task id for task
      wSet = _wSet;
      sTaskXml = _sBillingSummaryTaskXml;
    }
    #endregion
  }
}
