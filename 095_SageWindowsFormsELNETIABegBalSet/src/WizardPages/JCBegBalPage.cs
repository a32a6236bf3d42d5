using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.AOF;
using Sage.Business.ELNETIA;
using Sage.Windows.Forms.ELNETIA.SetupCentral;
using Sage.Windows.Forms.CompositeControls;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
	/// <summary>
	/// Summary description for JCBegBalPage.
	/// </summary>
	public class JCBegBalPage : UIElementsBase
	{
		/// <summary>
		/// Overview control showing help text picked by accounting method; it is disposed in
		/// Dispose.
		/// </summary>
		private OnScreenTextControl ostOverview;
    private System.ComponentModel.Container components = null;
    private Sage.AOF.WorkingSet _wSet;
    private string _sPageTextAccrual;
    private string _sPageTextCash;

		// Use this when you want to deal with this class trhough the Designer
		private JCBegBalPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="JCBegBalPage"/> class.
		/// </summary>
		/// <param name="workingSet">The working set.</param>
		public JCBegBalPage(Object workingSet) : base(workingSet)
		{
      // The working set is kept so text and the accounting method can be looked up later, after
      // construction.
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
			return base.OnElementDeactivate(eDirection);
		}

		/// <summary>
		/// This occurs each time the page is brought up.
		/// </summary>
		/// <returns>true to continue with the activation process, false to cancel</returns>
		public override bool OnOneTimePreActivate()
		{
      // Text is loaded here, before base pre-activation, so the description and overview are ready
      // when the page first shows.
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
        // The overview is disposed explicitly because it is not registered in the components
        // container.
        this.ostOverview.Dispose();
        if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

    private void InitializeControlText()
    {
      // Without a text service the page keeps its designer defaults and shows no overview.
      TextService tsTextService = _wSet.GetValue("TextService") as TextService;
      if (tsTextService != null)
      {
        // Fill in content
        this.Description = tsTextService.GetText("//JCPages//OverviewPage//PageDescription");
        _sPageTextAccrual = tsTextService.GetText("//JCPages//OverviewPage//PageTextAccrual");
        _sPageTextCash = tsTextService.GetText("//JCPages//OverviewPage//PageTextCash");

        // Proper text should be chosen depending on the accounting method
        if (_wSet.Contains("AccountingMethodInfo"))
        {
          // The working set value is cast straight to int, so it must hold an int or a boxed enum,
          // never null.
          var iEnumInfo = (int)_wSet.GetValue("AccountingMethodInfo");
          // Any method other than CASH gets the accrual text; if the accounting method key is
          // missing, no overview is loaded.
          this.ostOverview.SetHtmlFileSource(SharedStaticHelpers.GetPathFromChm(_wSet, "BegBalInfo.chm", (iEnumInfo != (int)AccountingMethodEnum.CASH) ?
          _sPageTextAccrual : _sPageTextCash));
        }
      }
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.ostOverview = new Sage.Windows.Forms.CompositeControls.OnScreenTextControl();
      this.SuspendLayout();
      // 
      // ostOverview
      // 
      this.ostOverview.BrowserMode = true;
      this.ostOverview.ControlHasBorder = false;
      this.ostOverview.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ostOverview.Font = new System.Drawing.Font("Arial", 8F);
      this.ostOverview.InfoTipTitle = "<Informational Tip Title Goes Here>";
      this.ostOverview.Location = new System.Drawing.Point(0, 0);
      this.ostOverview.Name = "ostOverview";
      this.ostOverview.RightImageWidth = 192;
      this.ostOverview.ShowLeftImage = false;
      this.ostOverview.ShowRightImage = false;
      this.ostOverview.ShowTitle = false;
      this.ostOverview.Size = new System.Drawing.Size(528, 464);
      this.ostOverview.StaticTextSource = null;
      this.ostOverview.TabIndex = 0;
      this.ostOverview.TextSourceColection = null;
      // 
      // JCBegBalPage
      // 
      this.Controls.Add(this.ostOverview);
      this.Name = "JCBegBalPage";
      this.Size = new System.Drawing.Size(528, 464);
      this.ResumeLayout(false);
    }
    #endregion
	}
}
