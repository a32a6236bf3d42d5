/*
 * Drives a wizard page made of one docked CommonPagePlugin whose texts, help tips and task values
 * are looked up through a TextService in the WorkingSet. InitializeComponent creates the plugin
 * and binds three handlers to its events. OnOneTimePreActivate triggers InitializeControlText
 * once, caching the strings that the handlers later pass back through out parameters. The invoice
 * entry button chooses between a job view and a contract view task XML using a boolean flag read
 * from the WorkingSet at click time. The second verification button passes back a provider file
 * and task ID instead of XML.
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
  /// Summary description for AR's Journal Entry by Aging
  /// </summary>
  public class AROpenInvoicesPage : UIElementsBase
  {
    #region fields
    /// <summary>
    /// Never assigned in the shown code, so Dispose guards it with a null check.
    /// </summary>
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Created by InitializeComponent, which both constructors call, so Dispose uses it unchecked.
    /// </summary>
    private CommonPagePlugin pagePlugin;
    /// <summary>
    /// Shared WorkingSet: it holds the TextService and the billing flag, and is passed back by
    /// every handler.
    /// </summary>
    private WorkingSet _wSet;
    /// <summary>
    /// Together with the next four fields, assigned only in InitializeControlText and left null
    /// when no TextService is found.
    /// </summary>
    private string _sProviderFile;
    private string _sEnterInvoiceJobViewTaskXml;
    private string _sEnterInvoiceContractViewTaskXml;
    private string _sAdjustReceivablesTaskID;
    private string _sDetailByCustomerXml;
    #endregion

    #region constructs
    /// <summary>
    /// Designer-only constructor; _wSet remains null, so text loading has nothing to read from.
    /// </summary>
    private AROpenInvoicesPage() : base()
    {
      //
      // Required for Windows.Forms Class Composition Designer support
      //
      this.InitializeComponent();
    }

    ///<summary>
    ///Required for Windows.Forms Class Composition Designer support
    /// </summary>
    public AROpenInvoicesPage(object workingSet)
      : base(workingSet)
    {
      // The base constructor receives the WorkingSet, and the page keeps the reference returned by
      // WorkingSetReference.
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
    /// The one-time text load happens before the base pre-activation; the handlers read what it
    /// caches.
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
    /// The plugin and container are disposed only when disposing; the base call happens either way.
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
        // With no TextService, every assignment below is skipped, so the designer defaults and
        // null task fields remain.
        if (textService != null)
        {
            pagePlugin.MainTaskButtonText = textService.GetText(@"//ARPages//OpenInvoicesPage//EIButtonText");
            pagePlugin.VerificationGroupTitle = textService.GetText(@"//ARPages//OpenInvoicesPage//Verification//GroupBoxTitle");
            pagePlugin.VerificationLabel1AsRtf = textService.GetText(@"//ARPages//OpenInvoicesPage//Verification//DBCText");
            pagePlugin.VerficationButton1Text = textService.GetText(@"//ARPages//OpenInvoicesPage//Verification//DBCButtonText");
            pagePlugin.VerificationLabel2AsRtf = textService.GetText(@"//ARPages//OpenInvoicesPage//Verification//ARText");
            pagePlugin.VerficationButton2Text = textService.GetText(@"//ARPages//OpenInvoicesPage//Verification//ARButtonText");
            // Hover texts are run through GlobalUtilities.ReplaceCustomTokens before use; the
            // labels above are not.
            pagePlugin.TipControl1.SetHoverTipText(GlobalUtilities.ReplaceCustomTokens(textService.GetText(@"//ARPages//OpenInvoicesPage//Verification//DBCHoverText")));
            pagePlugin.TipControl2.SetHoverTipText(GlobalUtilities.ReplaceCustomTokens(textService.GetText(@"//ARPages//OpenInvoicesPage//Verification//ARHoverText")));
            this.Description = textService.GetText(@"//ARPages//OpenInvoicesPage//PageDescription");
            // Kept only so that OnAdjustReceivables can pass it back along with the task ID.
            this._sProviderFile = textService.GetText(@"//ARPages//OpenInvoicesPage//ProviderFile");
            // Both invoice entry variants are resolved now, so the click handler only picks one.
            this._sEnterInvoiceJobViewTaskXml = SharedStaticHelpers.GetTaskXML(this._wSet, textService.GetText(@"//ARPages//OpenInvoicesPage//EIByJobTaskXmlKey"));
            this._sEnterInvoiceContractViewTaskXml = SharedStaticHelpers.GetTaskXML(this._wSet, textService.GetText(@"//ARPages//OpenInvoicesPage//EIByCNTaskXmlKey"));
            this._sAdjustReceivablesTaskID = textService.GetText(@"//ARPages//OpenInvoicesPage//Verification//ARTaskID");
            this._sDetailByCustomerXml = SharedStaticHelpers.GetTaskXML(_wSet, textService.GetText(@"//ARPages//OpenInvoicesPage//Verification//DBCTaskXmlKey"));
            // The main tip and both verification tips all open this one help file, each at its own
            // page.
            string chmPath = System.IO.Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, "BegBalInfo.chm");
            pagePlugin.MainTipControl.TipWindowFilePath = chmPath;
            pagePlugin.MainTipControl.TipWindowHelpPage = SharedStaticHelpers.GetPageUrlWithoutPath(this._wSet, textService.GetText(@"//ARPages//OpenInvoicesPage//PageSteps"));
            pagePlugin.TipControl1.TipWindowFilePath = chmPath;
            pagePlugin.TipControl1.TipWindowHelpPage = SharedStaticHelpers.GetPageUrlWithoutPath(this._wSet, textService.GetText(@"//ARPages//OpenInvoicesPage//Verification//DBCInfoPopup"));
            pagePlugin.TipControl2.TipWindowFilePath = chmPath;
            pagePlugin.TipControl2.TipWindowHelpPage = SharedStaticHelpers.GetPageUrlWithoutPath(this._wSet, textService.GetText(@"//ARPages//OpenInvoicesPage//Verification//ARInfoPopup"));

            // Screen text is loaded from a page inside the same help file, resolved through the
            // WorkingSet.
            pagePlugin.ScreenTextControl.SetHtmlFileSource(SharedStaticHelpers.GetPathFromChm(this._wSet, "BegBalInfo.chm", textService.GetText(@"//ARPages//OpenInvoicesPage//PageText")));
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
      this.pagePlugin.Size = new System.Drawing.Size(512, 256);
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
      this.pagePlugin.VerificationButton1AsReportTask += new Sage.Windows.Forms.ELNETIA.SetupCentral.ReportTaskInvokerEventHandler(this.OnDetailByCustomerAgingReport);

      this.Controls.Add(this.pagePlugin);
      this.Name = "AROpenInvoicesPage";
      this.Size = new System.Drawing.Size(512, 256);
      this.ResumeLayout(false);

    }
    #endregion
    #region Control event
    /// <summary>
    /// Main button handler. If the flag is present and true, it returns the contract view XML; if
    /// false, the job view XML; if the key is absent, sTaskXml stays null. The WorkingSet is always
    /// returned.
    /// </summary>
    private void OnEnterInvoices(out WorkingSet wSet, out String sTaskXml)
    {
        wSet = this._wSet;
        sTaskXml = null;
        
        // The key is checked before the Boolean cast so that an absent flag just leaves a null
        // result.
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
    /// First verification button handler; it returns the cached customer report XML unchanged.
    /// </summary>
    private void OnDetailByCustomerAgingReport(out WorkingSet wSet, out string sTaskXml)
    {
      wSet = this._wSet;
      sTaskXml = this._sDetailByCustomerXml;
    }

    /// <summary>
    /// Second verification button handler; it returns the provider file and task ID rather than any
    /// task XML.
    /// </summary>
    private void OnAdjustReceivables(out WorkingSet wSet, out String sProviderFile, out String sTaskID)
    {
      wSet = this._wSet;
      sProviderFile = this._sProviderFile;
      sTaskID = this._sAdjustReceivablesTaskID;      
    }
    #endregion

  }
}
