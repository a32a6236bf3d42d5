/*
 * Sets up a wizard page around one CommonPagePlugin, taking all visible text, tip targets and task
 * values from a TextService stored in the WorkingSet. InitializeComponent lays out the plugin and
 * subscribes three handlers to its events. OnOneTimePreActivate calls InitializeControlText once,
 * and that fills the fields the handlers later pass back through out parameters. The invoice entry
 * button returns one of two cached task XML strings, picked by a boolean progress billing flag.
 * The other two buttons return a cached report XML, or a provider file with a task ID.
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
  /// Summary description for AR's Journal Entry by Trial Balance
  /// </summary>
  public class ARJTDInvoicesPage : UIElementsBase
  {
    #region fields
    /// <summary>
    /// Stays null in the shown code, which is why Dispose tests it before disposing.
    /// </summary>
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Always created by InitializeComponent, since both constructors call it, so Dispose relies on
    /// it being set.
    /// </summary>
    private CommonPagePlugin pagePlugin;
    /// <summary>
    /// WorkingSet shared with the base class. It is the source of the TextService and the billing
    /// flag, and every handler passes it back.
    /// </summary>
    private WorkingSet _wSet;
    /// <summary>
    /// This and the following four strings are written only by InitializeControlText; without a
    /// TextService they remain null.
    /// </summary>
    private string _sProviderFile;
    private string _sEnterInvoiceJobViewTaskXml;
    private string _sEnterInvoiceContractViewTaskXml;
    private string _sAdjustReceivablesTaskID;
    private string _sDetailByCustomerXml;
    #endregion

    #region constructs
    /// <summary>
    /// Designer constructor; it never sets _wSet, so text loading cannot succeed for a page created
    /// this way.
    /// </summary>
    private ARJTDInvoicesPage() : base()
    {
      //
      // Required for Windows.Forms Class Composition Designer support
      //
      this.InitializeComponent();
    }

    ///<summary>
    ///Required for Windows.Forms Class Composition Designer support
    /// </summary>
    public ARJTDInvoicesPage(object workingSet)
      : base(workingSet)
    {
      // The WorkingSet goes to the base constructor first, and the page then reads its reference
      // back through WorkingSetReference.
      _wSet = this.WorkingSetReference();
      this.InitializeComponent();
    }
    #endregion

    #region Override UIElementBase event methods
    public override bool OnElementActivate()
    {
      return base.OnElementActivate();
    }

    public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
    {
      return base.OnElementDeactivate(eDirection);
    }

    /// <summary>
    /// Runs InitializeControlText before the base pre-activation; every handler value comes from
    /// this one-time step.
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
    /// Managed children are released only when disposing is true; base.Dispose always runs.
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
        // A missing TextService skips every assignment, leaving the designer defaults and null
        // task fields.
        if (textService != null)
        {
            pagePlugin.MainTaskButtonText = textService.GetText(@"//ARPages//JTDInvoicesPage//EIButtonText");
            pagePlugin.VerificationGroupTitle = textService.GetText(@"//ARPages//JTDInvoicesPage//Verification//GroupBoxTitle");
            pagePlugin.VerificationLabel1AsRtf = textService.GetText(@"//ARPages//JTDInvoicesPage//Verification//DBCText");
            pagePlugin.VerficationButton1Text = textService.GetText(@"//ARPages//JTDInvoicesPage//Verification//DBCButtonText");
            pagePlugin.VerificationLabel2AsRtf = textService.GetText(@"//ARPages//JTDInvoicesPage//Verification//ARText");
            pagePlugin.VerficationButton2Text = textService.GetText(@"//ARPages//JTDInvoicesPage//Verification//ARButtonText");
            // Both hover texts pass through GlobalUtilities.ReplaceCustomTokens, unlike the label
            // and button texts above.
            pagePlugin.TipControl1.SetHoverTipText(GlobalUtilities.ReplaceCustomTokens(textService.GetText(@"//ARPages//JTDInvoicesPage//Verification//DBCHoverText")));
            pagePlugin.TipControl2.SetHoverTipText(GlobalUtilities.ReplaceCustomTokens(textService.GetText(@"//ARPages//JTDInvoicesPage//Verification//ARHoverText")));
            this.Description = textService.GetText(@"//ARPages//JTDInvoicesPage//PageDescription");
            // Not displayed; the page only keeps it for OnAdjustReceivables to pass back.
            this._sProviderFile = textService.GetText(@"//ARPages//JTDInvoicesPage//ProviderFile");
            // The job view and contract view XML are both resolved here, so OnEnterInvoices only
            // selects one at click time.
            this._sEnterInvoiceJobViewTaskXml = SharedStaticHelpers.GetTaskXML(this._wSet, textService.GetText(@"//ARPages//JTDInvoicesPage//EIByJobTaskXmlKey"));
            this._sEnterInvoiceContractViewTaskXml = SharedStaticHelpers.GetTaskXML(this._wSet, textService.GetText(@"//ARPages//JTDInvoicesPage//EIByCNTaskXmlKey"));
            this._sAdjustReceivablesTaskID = textService.GetText(@"//ARPages//JTDInvoicesPage//Verification//ARTaskID");
            // Report XML cached for the first verification button.
            this._sDetailByCustomerXml = SharedStaticHelpers.GetTaskXML(_wSet, textService.GetText(@"//ARPages//JTDInvoicesPage//Verification//DBCTaskXmlKey"));
            // One help file path is shared by the main tip and both verification tips; only the
            // page within it differs.
            string chmPath = System.IO.Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, "BegBalInfo.chm");
            pagePlugin.MainTipControl.TipWindowFilePath = chmPath;
            pagePlugin.MainTipControl.TipWindowHelpPage = SharedStaticHelpers.GetPageUrlWithoutPath(this._wSet, textService.GetText(@"//ARPages//JTDInvoicesPage//PageSteps"));
            pagePlugin.TipControl1.TipWindowFilePath = chmPath;
            pagePlugin.TipControl1.TipWindowHelpPage = SharedStaticHelpers.GetPageUrlWithoutPath(this._wSet, textService.GetText(@"//ARPages//JTDInvoicesPage//Verification//DBCInfoPopup"));
            pagePlugin.TipControl2.TipWindowFilePath = chmPath;
            pagePlugin.TipControl2.TipWindowHelpPage = SharedStaticHelpers.GetPageUrlWithoutPath(this._wSet, textService.GetText(@"//ARPages//JTDInvoicesPage//Verification//ARInfoPopup"));

            // The screen text is a page extracted from the same help file, located via the
            // WorkingSet.
            pagePlugin.ScreenTextControl.SetHtmlFileSource(SharedStaticHelpers.GetPathFromChm(this._wSet, "BegBalInfo.chm", textService.GetText(@"//ARPages//JTDInvoicesPage//PageText")));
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
      this.pagePlugin.Size = new System.Drawing.Size(456, 320);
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
      this.pagePlugin.MainButtonAsReportTask += new Sage.Windows.Forms.ELNETIA.SetupCentral.ReportTaskInvokerEventHandler(this.OnEnterInvoices);
      this.pagePlugin.VerificationTaskButton2Clicked += new Sage.Windows.Forms.ELNETIA.SetupCentral.TaskInvokerEventHandler(this.OnAdjustReceivables);
      this.pagePlugin.VerificationButton1AsReportTask += new Sage.Windows.Forms.ELNETIA.SetupCentral.ReportTaskInvokerEventHandler(this.OnDetByCustomerAging);

      this.Controls.Add(this.pagePlugin);
      this.Name = "ARJTDInvoicesPage";
      this.Size = new System.Drawing.Size(456, 320);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Main button handler. Flag true gives the contract view XML, flag false the job view XML, and
    /// a missing flag leaves null. The WorkingSet is passed back regardless.
    /// </summary>
    private void OnEnterInvoices(out WorkingSet wSet, out String sTaskXml)
    {
        wSet = this._wSet;
        sTaskXml = null;
        
        // Testing Contains first keeps a missing key from reaching the Boolean cast and leaves the
        // null result.
        if (this._wSet.Contains("ProgressBillingByContractItem"))
        {
            // whether the system is progress billing  by contract
            if (((Boolean)this._wSet.GetValue("ProgressBillingByContractItem")))
            {
                sTaskXml = this._sEnterInvoiceContractViewTaskXml;
            }
            else
                sTaskXml = this._sEnterInvoiceJobViewTaskXml;

        }
    }

    /// <summary>
    /// First verification button handler; it passes back the cached report XML unchanged.
    /// </summary>
    private void OnDetByCustomerAging(out WorkingSet wSet, out string sTaskXml)
    {
      wSet = this._wSet;
      sTaskXml = this._sDetailByCustomerXml;
    }

    /// <summary>
    /// Second verification button handler; it returns a provider file and task ID instead of task
    /// XML.
    /// </summary>
    private void OnAdjustReceivables(out WorkingSet wSet, out String sProviderFile, out String sTaskID)
    {
      wSet = this._wSet;
      sProviderFile = this._sProviderFile;
      sTaskID = this._sAdjustReceivablesTaskID;      
    }
  }
}
