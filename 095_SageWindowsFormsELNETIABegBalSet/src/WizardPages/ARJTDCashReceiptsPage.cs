/*
 * Builds one setup wizard page: a single CommonPagePlugin docked at the top, with its buttons,
 * labels, tips and screen text filled from a TextService kept in a shared WorkingSet.
 * InitializeComponent creates the plugin and subscribes three handlers to its button events. Each
 * handler passes back, through out parameters, the WorkingSet plus either task XML or a provider
 * file and task ID. The handlers only read fields that InitializeControlText caches once from
 * OnOneTimePreActivate, so they pass back null strings until then, or when no TextService is
 * found. The main button chooses between two cached task XML strings using a boolean flag in the
 * WorkingSet.
 */
namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
  using System;
  using System.ComponentModel;
  using Sage.Windows.Forms.Controls;
  using Sage.Business.ELNETIA;
  using Sage.Business.ELNETIA.SetupCentral;
  using System.Drawing;
  using Sage.AOF;
  using Sage.Windows.Forms.ELNETIA.SetupCentral;

  /// <summary>
  /// Summary description for CashReceipts.
  /// </summary>
  public class ARJTDCashReceiptsPage : UIElementsBase
  {
    #region fields
    /// <summary>
    /// Designer container; nothing here assigns it, so Dispose checks it for null before disposing
    /// it.
    /// </summary>
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Created in InitializeComponent, which both constructors call, so Dispose uses it without a
    /// null check.
    /// </summary>
    private CommonPagePlugin pagePlugin;
    /// <summary>
    /// Shared WorkingSet. It supplies the TextService and the progress billing flag, and every
    /// handler passes it back.
    /// </summary>
    private WorkingSet _wSet;
    /// <summary>
    /// This and the next four strings are assigned only in InitializeControlText and stay null when
    /// no TextService is available.
    /// </summary>
    private string _sProviderFile;
    private string _sEnterCashReceiptsJobViewTaskXml;
    private string _sEnterCashReceiptsContractViewTaskXml;
    private string _sAdjustReceivablesTaskID;
    private string _sCustomerInquiryTotalsXml;
    #endregion

    #region constructs
    /// <summary>
    /// The parameterless constructor leaves _wSet null, so a page built this way cannot load its
    /// text.
    /// </summary>
    private ARJTDCashReceiptsPage()
      : base()
    {
      //
      // Required for Windows.Forms Class Composition Designer support
      //
      this.InitializeComponent();
    }

    ///<summary>
    ///Required for Windows.Forms Class Composition Designer support
    /// </summary>
    public ARJTDCashReceiptsPage(object workingSet)
      : base()
    {
      // The base constructor gets no WorkingSet here, so the page keeps its own reference. The as
      // cast yields null when the argument is not a WorkingSet.
      _wSet = workingSet as WorkingSet;
      this.InitializeComponent();
    }
    #endregion

    #region Override UIElementBase event methods
    /// <summary>
    /// Plain pass-through to the base class, as are the deactivation and one-time initialization
    /// overrides below.
    /// </summary>
    public override bool OnElementActivate()
    {
      return base.OnElementActivate();
    }

    public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
    {
      return base.OnElementDeactivate(eDirection);
    }

    /// <summary>
    /// Text and task values are loaded here once, before the base pre-activation runs; the handlers
    /// depend on the fields filled here.
    /// </summary>
    public override bool OnOneTimePreActivate()
    {
      this.InitializeControlText();
      return base.OnOneTimePreActivate();
    }

    public override bool OnOneTimeInitialization()
    {
      return base.OnOneTimeInitialization();
    }
    #endregion

    #region Dispose(bool disposing)
    /// <summary>
    /// The plugin and container are disposed only on the disposing path, while the base call runs
    /// on both paths.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        this.pagePlugin.Dispose();
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion

    #region helper functions

    /// <summary>
    /// Initialize the control text with the data from the XML
    /// </summary>
    private void InitializeControlText()
    {
        // Get the TextService for this control
        TextService textService = this._wSet.GetValue("TextService") as TextService;
        // Without a TextService nothing is assigned: the plugin keeps its designer values and the
        // cached task fields stay null.
        if (textService != null)
        {
          pagePlugin.MainTaskButtonText = textService.GetText(@"//ARPages//JTDCashReceiptsPage//ECRButtonText");
          pagePlugin.VerificationGroupTitle = textService.GetText(@"//ARPages//JTDCashReceiptsPage//Verification//GroupBoxTitle");
          pagePlugin.VerificationLabel1AsRtf = textService.GetText(@"//ARPages//JTDCashReceiptsPage//Verification//CIText");
          pagePlugin.VerficationButton1Text = textService.GetText(@"//ARPages//JTDCashReceiptsPage//Verification//CIButtonText");
          // Hover tip text goes through GlobalUtilities.ReplaceCustomTokens first; the labels and
          // button texts are assigned as fetched.
          pagePlugin.TipControl1.SetHoverTipText(GlobalUtilities.ReplaceCustomTokens(textService.GetText(@"//ARPages//JTDCashReceiptsPage//Verification//CIHoverText")));
          pagePlugin.VerificationLabel2AsRtf = textService.GetText(@"//ARPages//JTDCashReceiptsPage//Verification//ARText");
          pagePlugin.VerficationButton2Text = textService.GetText(@"//ARPages//JTDCashReceiptsPage//Verification//ARButtonText");
          pagePlugin.TipControl2.SetHoverTipText(GlobalUtilities.ReplaceCustomTokens(textService.GetText(@"//ARPages//JTDCashReceiptsPage//Verification//ARHoverText")));
          this.Description = textService.GetText(@"//ARPages//JTDCashReceiptsPage//PageDescription");
          // The provider file is never shown on screen; OnAdjustReceivables only passes it back
          // together with the task ID.
          this._sProviderFile = textService.GetText(@"//ARPages//JTDCashReceiptsPage//ProviderFile");
          // Both entry variants are resolved up front, so OnCashReceipts only has to choose
          // between the two cached strings.
          this._sEnterCashReceiptsJobViewTaskXml = SharedStaticHelpers.GetTaskXML(this._wSet, textService.GetText(@"//ARPages//JTDCashReceiptsPage//ECRByJobTaskXmlKey"));
          this._sEnterCashReceiptsContractViewTaskXml = SharedStaticHelpers.GetTaskXML(this._wSet, textService.GetText(@"//ARPages//JTDCashReceiptsPage//ECRByCNTaskXmlKey"));
          this._sAdjustReceivablesTaskID = textService.GetText(@"//ARPages//JTDCashReceiptsPage//Verification//ARTaskID");
          this._sCustomerInquiryTotalsXml = SharedStaticHelpers.GetTaskXML(this._wSet, textService.GetText(@"//ARPages//JTDCashReceiptsPage//Verification//CITaskXmlKey"));
          // All three tip controls share this help file path under the Setup Central supporting
          // files folder, and each gets its own page within it.
          string chmPath = System.IO.Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, "BegBalInfo.chm");
          pagePlugin.MainTipControl.TipWindowFilePath = chmPath;
          pagePlugin.MainTipControl.TipWindowHelpPage = SharedStaticHelpers.GetPageUrlWithoutPath(this._wSet, textService.GetText(@"//ARPages//JTDCashReceiptsPage//PageSteps"));
          pagePlugin.TipControl1.TipWindowFilePath = chmPath;
          pagePlugin.TipControl1.TipWindowHelpPage = SharedStaticHelpers.GetPageUrlWithoutPath(this._wSet, textService.GetText(@"//ARPages//JTDCashReceiptsPage//Verification//CIInfoPopup"));
          pagePlugin.TipControl2.TipWindowFilePath = chmPath;
          pagePlugin.TipControl2.TipWindowHelpPage = SharedStaticHelpers.GetPageUrlWithoutPath(this._wSet, textService.GetText(@"//ARPages//JTDCashReceiptsPage//Verification//ARInfoPopup"));

          // The screen text comes from a page inside the same help file, resolved through the
          // WorkingSet.
          pagePlugin.ScreenTextControl.SetHtmlFileSource(SharedStaticHelpers.GetPathFromChm(this._wSet, "BegBalInfo.chm", textService.GetText(@"//ARPages//JTDCashReceiptsPage//PageText")));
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
      this.pagePlugin.ShowEntryTip1 = true;
      this.pagePlugin.ShowEntryTip2 = true;
      this.pagePlugin.ShowMainEntryTip = true;
      this.pagePlugin.ShowVerificationGroup = true;
      this.pagePlugin.ShowVerifyButton1 = true;
      this.pagePlugin.ShowVerifyButton2 = true;
      this.pagePlugin.Size = new System.Drawing.Size(496, 272);
      this.pagePlugin.TabIndex = 0;
      this.pagePlugin.VerficationButton1Text = "";
      this.pagePlugin.VerficationButton2Text = "";
      this.pagePlugin.VerificationGroupTitle = "";
      this.pagePlugin.VerificationLabel1 = "";
      this.pagePlugin.VerificationLabel1AsRtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;" +
        "}}\r\n{\\*\\generator Riched20 5.40.11.2212;}\\viewkind4\\uc1\\pard\\fs17\\par\r\n}\r" +
        "\n\0";
      this.pagePlugin.VerificationLabel2 = "";
      this.pagePlugin.VerificationLabel2AsRtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;" +
        "}}\r\n{\\*\\generator Riched20 5.40.11.2212;}\\viewkind4\\uc1\\pard\\fs17\\par\r\n}\r" +
        "\n\0";
      this.pagePlugin.MainButtonAsReportTask += new Sage.Windows.Forms.ELNETIA.SetupCentral.ReportTaskInvokerEventHandler(this.OnCashReceipts);
      this.pagePlugin.VerificationTaskButton2Clicked += new Sage.Windows.Forms.ELNETIA.SetupCentral.TaskInvokerEventHandler(this.OnAdjustReceivables);
      this.pagePlugin.VerificationButton1AsReportTask += new Sage.Windows.Forms.ELNETIA.SetupCentral.ReportTaskInvokerEventHandler(this.OnCustomerInquiryTotals);

      this.Controls.Add(this.pagePlugin);
      this.Name = "ARJTDCashReceiptsPage";
      this.Size = new System.Drawing.Size(496, 272);
      this.ResumeLayout(false);

    }
    #endregion

    
    #region Control Event

    /// <summary>
    /// Main button handler. If the flag is present and true, it returns the contract view XML; if
    /// present and false, the job view XML; if absent, sTaskXml stays null. The WorkingSet is
    /// returned in every case.
    /// </summary>
    private void OnCashReceipts(out WorkingSet wSet, out String sTaskXml)
    {
        wSet = this._wSet;
        sTaskXml = null;

        // Contains is checked first so that a missing flag leaves null instead of reaching the
        // Boolean cast.
        if (this._wSet.Contains("ProgressBillingByContractItem"))
        {
            // whether the system is progress billing  by contract
            if (((Boolean)this._wSet.GetValue("ProgressBillingByContractItem")))
            {
                sTaskXml = this._sEnterCashReceiptsContractViewTaskXml;
            }
            else
                sTaskXml = this._sEnterCashReceiptsJobViewTaskXml;

        }
    }

    /// <summary>
    /// First verification button handler; it returns the cached inquiry XML unchanged.
    /// </summary>
    private void OnCustomerInquiryTotals(out WorkingSet wSet, out String sTaskXml)
    {
        wSet = this._wSet;
        sTaskXml = this._sCustomerInquiryTotalsXml;
    }

    /// <summary>
    /// Second verification button handler. Unlike the other two, it passes back a provider file and
    /// task ID rather than task XML.
    /// </summary>
    private void OnAdjustReceivables(out WorkingSet wSet, out String sProviderFile, out String sTaskID)
    {
      wSet = this._wSet;
      sProviderFile = this._sProviderFile;
      sTaskID = this._sAdjustReceivablesTaskID;      
    }
    #endregion Control Event
  }
}
