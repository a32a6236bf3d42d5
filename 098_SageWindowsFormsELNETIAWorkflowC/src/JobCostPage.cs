/*
 * Builds a job cost workflow page of task buttons, section labels, one-pixel separator panels and
 * connector points, then adapts it to the company data. The constructor lays out the controls
 * first and then runs _SetupPage. _SetupPage rewraps two captions and shows the PJ customize
 * button only when a PJExists service query returns true. It then picks the JC or PJ button and
 * link set from a PJJobExists query. Each JC change-order button sits at the same location as its
 * PJ counterpart, and the setup methods show one of each pair and hide the other.
 */
namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
  using Sage.AOF;
  using Sage.Business.AOF;
  using Sage.Business.ELNETIA;
  using Sage.ELNETIA.JobCost.Public;
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  public class JobCostPage : WorkflowApplicationBasePage
  {
    private const string JC_HELP_LINKS_FILE = "JobCostHelpLinks.xml";
    private const string PJ_HELP_LINKS_FILE = "JobCostPJHelpLinks.xml";
    private const string JC_REPORT_LINKS_FILE = "JobCostReportLinks.xml";
    private const string PJ_REPORT_LINKS_FILE = "JobCostPJReportLinks.xml";
    private WorkflowButton imbJobCentral;
    private WorkflowButton imbNewCommitment;
    private WorkflowButton imbChangeRequest;
    private Panel pnlCommonAdditional;
    private Panel pnlEntrySetup;
    private AdditionalButton imbDirectCosts;
    private AdditionalButton imbMiscWorksheetEntries;
    private AdditionalButton imbImportEstimates;
    private System.Windows.Forms.Label lblCommonWorkflowTasks;
    private System.Windows.Forms.Label lblAdditionalTasks;
    private System.Windows.Forms.Label lblSetupTasks;
    private AdditionalButton imbPost;
    private SetupButton imbCopyJob;
    private SetupButton imbCustomizeJCJob;
    private SetupButton imbCustomizeContract;
    private SetupButton imbCustomizePJJob;
    /// <summary>
    /// Connector points are linked through NextPoint into chains: pntJC3 to pntNewCommitment1,
    /// pntNewCommitment2 to pntCCO1, and pntJC1 to pntJC2 to pntOwnerCO1.
    /// </summary>
    private LinePoint pntJC1;
    private LinePoint pntNewCommitment1;
    private LinePoint pntNewCommitment2;
    private LinePoint pntJC2;
    private LinePoint pntOwnerCO1;
    private LinePoint pntCCO1;
    private LinePoint pntJC3;
    private WorkflowButton imbPJCommitmentChangeOrders;
    private WorkflowButton imbJCCommitmentChangeOrders;
    private WorkflowButton imbPJOwnerChangeOrders;
    private WorkflowButton imbJCOwnerChangeOrders;
    private IContainer components;

    public JobCostPage(object objReference) : base(objReference)
    {
      this.InitializeComponent();
      // Must follow InitializeComponent, because setup edits captions and calls Show and Hide on
      // the created controls.
      this._SetupPage();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void _FormatSpecialCaptions()
    {
      // Puts each word on its own line, so "Import Estimates" becomes "Import\nEstimates".
      this.imbImportEstimates.Caption = this.imbImportEstimates.Caption.Replace(" ", "\n");
      // Custom tokens are replaced before spaces become line breaks, so spaces inside the
      // substituted text are wrapped too.
      this.imbChangeRequest.Caption = GlobalUtilities.ReplaceCustomTokens(this.imbChangeRequest.Caption).Replace(" ", "\n");
    }

    private bool _PJExists()
    {
      WorkingSet workingSet = new WorkingSet();
      EntityService service = new EntityService(base.ConnectionInfo);
      ((WorkingSetV1) workingSet).SetValue("EntityService", service);
      // The command string is "JC_Entity_Commands:PJExists". Any exception here reaches
      // _SetupPage's catch, and the JC/PJ job selection is then skipped.
      Hashtable hashtable = service.ExecuteAndReturn(string.Format("{0}:{1}", "JC_Entity_Commands", "PJExists"), new string[] { JCServiceConstants.PJExists_ReturnParam });
      // A missing key yields null, and Convert.ToBoolean(null) returns false.
      return Convert.ToBoolean(hashtable[JCServiceConstants.PJExists_ReturnParam]);
    }

    private bool _PJJobExists()
    {
      bool flag = false;
      // Any service failure or a missing return key leaves the result false, which selects the JC
      // task set.
      try
      {
        EntityService service = new EntityService(base.ConnectionInfo);
        Hashtable hashtable = service.ExecuteAndReturn(string.Format("{0}:{1}", "JC_Entity_Commands", "PJJobExists"), new string[] { JCServiceConstants.PJJobExists_ReturnParam });
        if (hashtable.Contains(JCServiceConstants.PJJobExists_ReturnParam))
        {
          flag = Convert.ToBoolean(hashtable[JCServiceConstants.PJJobExists_ReturnParam]);
        }
      }
      catch (Exception)
      {
      }
      return flag;
    }

    private void _SetupApplicationJobTasks()
    {
      // A PJ job turns on the PJ set. Otherwise, including on error, the JC set is used.
      if (this._PJJobExists())
      {
        this._SetupPJJobTasks();
      }
      else
      {
        this._SetupJCJobTasks();
      }
    }

    private void _SetupJCJobTasks()
    {
      base.llbReportsAndInquiries.XmlLinkFile = "JobCostReportLinks.xml";
      base.llbAssistance.XmlLinkFile = "JobCostHelpLinks.xml";
      // Hides the PJ buttons that share screen positions with the JC change-order buttons shown
      // below.
      this.imbChangeRequest.Hide();
      this.imbPJCommitmentChangeOrders.Hide();
      this.imbPJOwnerChangeOrders.Hide();
      this.imbJCCommitmentChangeOrders.Show();
      this.imbJCOwnerChangeOrders.Show();
    }

    private void _SetupPage()
    {
      try
      {
        base.Description = @"Follow these workflow tasks to create new jobs, purchase orders, and subcontracts, and then update them with accounting entries or changes. Click on an item below to open the task.";
        this._FormatSpecialCaptions();
        this._SetupPJTasks();
        this._SetupApplicationJobTasks();
      }
      catch (Exception exception)
      {
        // Steps after the one that failed do not run, so the page keeps whatever state the earlier
        // steps produced.
        MessageBox.Show("Exception in _SetupPage: " + exception.Message);
      }
    }

    private void _SetupPJJobTasks()
    {
      base.llbReportsAndInquiries.XmlLinkFile = "JobCostPJReportLinks.xml";
      base.llbAssistance.XmlLinkFile = "JobCostPJHelpLinks.xml";
      this.imbJCCommitmentChangeOrders.Hide();
      this.imbJCOwnerChangeOrders.Hide();
      this.imbChangeRequest.Show();
      this.imbPJCommitmentChangeOrders.Show();
      this.imbPJOwnerChangeOrders.Show();
    }

    private void _SetupPJTasks()
    {
      if (this._PJExists())
      {
        this.imbCustomizePJJob.Show();
      }
      else
      {
        this.imbCustomizePJJob.Hide();
      }
    }

    /// <summary>
    /// Controls are added and then brought to the front in order with SetChildIndex(…, 0), so the
    /// last one moved (imbJCOwnerChangeOrders) ends up topmost.
    /// </summary>
    private void InitializeComponent()
    {
      this.imbJobCentral = new WorkflowButton();
      this.imbNewCommitment = new WorkflowButton();
      this.imbChangeRequest = new WorkflowButton();
      this.imbPJCommitmentChangeOrders = new WorkflowButton();
      this.imbPJOwnerChangeOrders = new WorkflowButton();
      this.pnlCommonAdditional = new Panel();
      this.pnlEntrySetup = new Panel();
      this.imbDirectCosts = new AdditionalButton();
      this.imbMiscWorksheetEntries = new AdditionalButton();
      this.imbImportEstimates = new AdditionalButton();
      this.lblCommonWorkflowTasks = new System.Windows.Forms.Label();
      this.lblAdditionalTasks = new System.Windows.Forms.Label();
      this.lblSetupTasks = new System.Windows.Forms.Label();
      this.imbPost = new AdditionalButton();
      this.imbCopyJob = new SetupButton();
      this.imbCustomizeJCJob = new SetupButton();
      this.imbCustomizeContract = new SetupButton();
      this.imbCustomizePJJob = new SetupButton();
      this.pntJC1 = new LinePoint();
      this.pntJC2 = new LinePoint();
      this.pntOwnerCO1 = new LinePoint();
      this.pntNewCommitment1 = new LinePoint();
      this.pntNewCommitment2 = new LinePoint();
      this.pntCCO1 = new LinePoint();
      this.pntJC3 = new LinePoint();
      this.imbJCCommitmentChangeOrders = new WorkflowButton();
      this.imbJCOwnerChangeOrders = new WorkflowButton();
      base.SuspendLayout();
      this.conAssistance.Name = "conAssistance";
      this.imbJobCentral.Caption = "Job Central";
      this.imbJobCentral.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.imbJobCentral.Location = new Point(0x38, 0x70);
      this.imbJobCentral.Name = "imbJobCentral";
      this.imbJobCentral.ProviderFile = "JCProvider.acx";
      this.imbJobCentral.Size = new Size(0x62, 0x39);
      this.imbJobCentral.TabIndex = 4;
      this.imbJobCentral.TaskID = "3d06263f-1ac5-468c-a50c-b40b29f4fc20";
      this.imbJobCentral.TaskXml = "";
      this.imbNewCommitment.Caption = " New  [20I]  ";
      this.imbNewCommitment.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.imbNewCommitment.Location = new Point(0xd0, 0x70);
      this.imbNewCommitment.Name = "imbNewCommitment";
      this.imbNewCommitment.ProviderFile = "JCProvider.acx";
      this.imbNewCommitment.Size = new Size(0x62, 0x39);
      this.imbNewCommitment.TabIndex = 5;
      this.imbNewCommitment.TaskID = "dc41b466-b8d0-4a87-b9dc-a85a5286c19f";
      this.imbNewCommitment.TaskXml = "";
      this.imbChangeRequest.Caption = "[650I]";
      this.imbChangeRequest.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.imbChangeRequest.Location = new Point(360, 40);
      this.imbChangeRequest.Name = "imbChangeRequest";
      this.imbChangeRequest.ProviderFile = "PJProvider.acx";
      this.imbChangeRequest.Size = new Size(0x62, 0x39);
      this.imbChangeRequest.TabIndex = 6;
      this.imbChangeRequest.TaskID = "524D3C8E-8770-4ca5-B2B5-E670DFF4760B";
      this.imbChangeRequest.TaskXml = "";
      this.imbPJCommitmentChangeOrders.Caption = "[20I] [652IP]";
      this.imbPJCommitmentChangeOrders.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.imbPJCommitmentChangeOrders.Location = new Point(360, 0x70);
      this.imbPJCommitmentChangeOrders.Name = "imbPJCommitmentChangeOrders";
      this.imbPJCommitmentChangeOrders.ProviderFile = "PJProvider.acx";
      this.imbPJCommitmentChangeOrders.Size = new Size(0x62, 0x39);
      this.imbPJCommitmentChangeOrders.TabIndex = 7;
      this.imbPJCommitmentChangeOrders.TaskID = "A4AF276F-2BCF-475f-9903-CE9817C71843";
      this.imbPJCommitmentChangeOrders.TaskXml = "";
      this.imbPJOwnerChangeOrders.Caption = "Owner [652IP]";
      this.imbPJOwnerChangeOrders.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.imbPJOwnerChangeOrders.Location = new Point(360, 0xb8);
      this.imbPJOwnerChangeOrders.Name = "imbPJOwnerChangeOrders";
      this.imbPJOwnerChangeOrders.ProviderFile = "PJProvider.acx";
      this.imbPJOwnerChangeOrders.Size = new Size(0x62, 0x39);
      this.imbPJOwnerChangeOrders.TabIndex = 8;
      this.imbPJOwnerChangeOrders.TaskID = "632AF5B5-38B9-4674-9D52-01B364DE1E34";
      this.imbPJOwnerChangeOrders.TaskXml = "";
      this.pnlCommonAdditional.BackColor = SystemColors.ControlDark;
      this.pnlCommonAdditional.Location = new Point(8, 280);
      this.pnlCommonAdditional.Name = "pnlCommonAdditional";
      this.pnlCommonAdditional.Size = new Size(0x1f8, 1);
      this.pnlCommonAdditional.TabIndex = 13;
      this.pnlEntrySetup.BackColor = SystemColors.ControlDark;
      this.pnlEntrySetup.Location = new Point(8, 0x170);
      this.pnlEntrySetup.Name = "pnlEntrySetup";
      this.pnlEntrySetup.Size = new Size(0x1f8, 1);
      this.pnlEntrySetup.TabIndex = 14;
      this.imbDirectCosts.Caption = "Direct Costs";
      this.imbDirectCosts.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.imbDirectCosts.Location = new Point(8, 0x138);
      this.imbDirectCosts.Name = "imbDirectCosts";
      this.imbDirectCosts.ProviderFile = "JCProvider.acx";
      this.imbDirectCosts.Size = new Size(0x62, 0x2d);
      this.imbDirectCosts.TabIndex = 15;
      this.imbDirectCosts.TaskID = "0d00a752-ca5c-4066-b804-49e0ca870d24";
      this.imbDirectCosts.TaskXml = "";
      this.imbMiscWorksheetEntries.Caption = "[48I] Entries";
      this.imbMiscWorksheetEntries.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.imbMiscWorksheetEntries.Location = new Point(0x80, 0x138);
      this.imbMiscWorksheetEntries.Name = "imbMiscWorksheetEntries";
      this.imbMiscWorksheetEntries.ProviderFile = "JCProvider.acx";
      this.imbMiscWorksheetEntries.Size = new Size(0x62, 0x2d);
      this.imbMiscWorksheetEntries.TabIndex = 0x10;
      this.imbMiscWorksheetEntries.TaskID = "6fc00e84-cb7e-486e-9389-99daa27d1d71";
      this.imbMiscWorksheetEntries.TaskXml = "";
      this.imbImportEstimates.Caption = "Import Estimates";
      this.imbImportEstimates.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.imbImportEstimates.Location = new Point(0xf8, 0x138);
      this.imbImportEstimates.Name = "imbImportEstimates";
      this.imbImportEstimates.ProviderFile = "JCProvider.acx";
      this.imbImportEstimates.Size = new Size(0x62, 0x2d);
      this.imbImportEstimates.TabIndex = 0x11;
      this.imbImportEstimates.TaskID = "a20423b3-a156-465a-8ee8-ffb903877c94";
      this.imbImportEstimates.TaskXml = "";
      this.lblCommonWorkflowTasks.Font = new Font("Arial", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.lblCommonWorkflowTasks.ForeColor = SystemColors.ControlDarkDark;
      this.lblCommonWorkflowTasks.Location = new Point(8, 8);
      this.lblCommonWorkflowTasks.Name = "lblCommonWorkflowTasks";
      this.lblCommonWorkflowTasks.Size = new Size(0xe8, 0x17);
      this.lblCommonWorkflowTasks.TabIndex = 0x1f;
      this.lblCommonWorkflowTasks.Text = "Common Workflow Tasks";
      this.lblAdditionalTasks.Font = new Font("Arial", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.lblAdditionalTasks.ForeColor = SystemColors.ControlDarkDark;
      this.lblAdditionalTasks.Location = new Point(8, 0x120);
      this.lblAdditionalTasks.Name = "lblAdditionalTasks";
      this.lblAdditionalTasks.Size = new Size(0xe8, 0x17);
      this.lblAdditionalTasks.TabIndex = 0x20;
      this.lblAdditionalTasks.Text = "Additional Tasks";
      this.lblSetupTasks.Font = new Font("Arial", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.lblSetupTasks.ForeColor = SystemColors.ControlDarkDark;
      this.lblSetupTasks.Location = new Point(8, 0x178);
      this.lblSetupTasks.Name = "lblSetupTasks";
      this.lblSetupTasks.Size = new Size(0xe8, 0x17);
      this.lblSetupTasks.TabIndex = 0x21;
      this.lblSetupTasks.Text = "Setup Tasks";
      this.imbPost.Caption = "Post";
      this.imbPost.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.imbPost.Location = new Point(0x170, 0x138);
      this.imbPost.Name = "imbPost";
      this.imbPost.ProviderFile = "JCProvider.acx";
      this.imbPost.Size = new Size(0x62, 0x2d);
      this.imbPost.TabIndex = 0x22;
      this.imbPost.TaskID = "1c73e46c-4332-4130-8ad0-d87161abeea3";
      this.imbPost.TaskXml = "";
      this.imbCopyJob.Caption = "Copy Job";
      this.imbCopyJob.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.imbCopyJob.Location = new Point(8, 400);
      this.imbCopyJob.Name = "imbCopyJob";
      this.imbCopyJob.ProviderFile = "JCProvider.acx";
      this.imbCopyJob.Size = new Size(0x62, 0x2d);
      this.imbCopyJob.TabIndex = 0x23;
      this.imbCopyJob.TaskID = "3dd98ad7-2945-4f53-89c7-2f2d1e01182a";
      this.imbCopyJob.TaskXml = "";
      this.imbCustomizeJCJob.Caption = "Customize JC Job...";
      this.imbCustomizeJCJob.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.imbCustomizeJCJob.Location = new Point(0x80, 400);
      this.imbCustomizeJCJob.Name = "imbCustomizeJCJob";
      this.imbCustomizeJCJob.ProviderFile = "JCProvider.acx";
      this.imbCustomizeJCJob.Size = new Size(0x62, 0x2d);
      this.imbCustomizeJCJob.TabIndex = 0x24;
      this.imbCustomizeJCJob.TaskID = "c5f23192-3663-4b16-b253-e9ba3e459ff2";
      this.imbCustomizeJCJob.TaskXml = "";
      this.imbCustomizeContract.Caption = "Customize Contract...";
      this.imbCustomizeContract.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.imbCustomizeContract.Location = new Point(0xf8, 400);
      this.imbCustomizeContract.Name = "imbCustomizeContract";
      this.imbCustomizeContract.ProviderFile = "CNProvider.acx";
      this.imbCustomizeContract.Size = new Size(0x62, 0x2d);
      this.imbCustomizeContract.TabIndex = 0x25;
      this.imbCustomizeContract.TaskID = "ed399e71-da61-4696-937b-2dba44ebd8e6";
      this.imbCustomizeContract.TaskXml = "";
      this.imbCustomizePJJob.Caption = "Customize PJ Job...";
      this.imbCustomizePJJob.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.imbCustomizePJJob.Location = new Point(0x170, 400);
      this.imbCustomizePJJob.Name = "imbCustomizePJJob";
      this.imbCustomizePJJob.ProviderFile = "PJProvider.acx";
      this.imbCustomizePJJob.Size = new Size(0x62, 0x2d);
      this.imbCustomizePJJob.TabIndex = 0x26;
      this.imbCustomizePJJob.TaskID = "e2b4f71a-4d40-432f-a9a4-216d47efe213";
      this.imbCustomizePJJob.TaskXml = "";
      this.pntJC1.AnchorControl = this.imbJobCentral;
      this.pntJC1.AnchorLocation = LinePoint.AnchorSide.BOTTOM;
      this.pntJC1.ArrowCap = false;
      this.pntJC1.BackColor = Color.Transparent;
      this.pntJC1.Dashed = true;
      this.pntJC1.ForeColor = Color.Transparent;
      this.pntJC1.HorizontalShadowHeight = 5;
      this.pntJC1.Location = new Point(0x68, 170);
      this.pntJC1.Name = "pntJC1";
      this.pntJC1.NextPoint = this.pntJC2;
      this.pntJC1.Size = new Size(1, 1);
      this.pntJC1.TabIndex = 0x27;
      this.pntJC1.VerticalShadowWidth = 2;
      this.pntJC2.AnchorControl = null;
      this.pntJC2.AnchorLocation = LinePoint.AnchorSide.RIGHT;
      this.pntJC2.ArrowCap = true;
      this.pntJC2.BackColor = Color.Transparent;
      this.pntJC2.Dashed = true;
      this.pntJC2.ForeColor = Color.Transparent;
      this.pntJC2.HorizontalShadowHeight = 5;
      this.pntJC2.Location = new Point(0x68, 210);
      this.pntJC2.Name = "pntJC2";
      this.pntJC2.NextPoint = this.pntOwnerCO1;
      this.pntJC2.Size = new Size(1, 1);
      this.pntJC2.TabIndex = 0x2a;
      this.pntJC2.VerticalShadowWidth = 2;
      this.pntOwnerCO1.AnchorControl = this.imbPJOwnerChangeOrders;
      this.pntOwnerCO1.AnchorLocation = LinePoint.AnchorSide.LEFT;
      this.pntOwnerCO1.ArrowCap = false;
      this.pntOwnerCO1.BackColor = Color.Transparent;
      this.pntOwnerCO1.Dashed = false;
      this.pntOwnerCO1.ForeColor = Color.Transparent;
      this.pntOwnerCO1.HorizontalShadowHeight = 5;
      this.pntOwnerCO1.Location = new Point(0x167, 210);
      this.pntOwnerCO1.Name = "pntOwnerCO1";
      this.pntOwnerCO1.NextPoint = null;
      this.pntOwnerCO1.Size = new Size(1, 1);
      this.pntOwnerCO1.TabIndex = 0x2b;
      this.pntOwnerCO1.VerticalShadowWidth = 2;
      this.pntNewCommitment1.AnchorControl = this.imbNewCommitment;
      this.pntNewCommitment1.AnchorLocation = LinePoint.AnchorSide.LEFT;
      this.pntNewCommitment1.ArrowCap = false;
      this.pntNewCommitment1.BackColor = Color.Transparent;
      this.pntNewCommitment1.Dashed = false;
      this.pntNewCommitment1.ForeColor = Color.Transparent;
      this.pntNewCommitment1.HorizontalShadowHeight = 5;
      this.pntNewCommitment1.Location = new Point(0xcf, 0x8a);
      this.pntNewCommitment1.Name = "pntNewCommitment1";
      this.pntNewCommitment1.NextPoint = null;
      this.pntNewCommitment1.Size = new Size(1, 1);
      this.pntNewCommitment1.TabIndex = 40;
      this.pntNewCommitment1.VerticalShadowWidth = 2;
      this.pntNewCommitment2.AnchorControl = this.imbNewCommitment;
      this.pntNewCommitment2.AnchorLocation = LinePoint.AnchorSide.RIGHT;
      this.pntNewCommitment2.ArrowCap = true;
      this.pntNewCommitment2.BackColor = Color.Transparent;
      this.pntNewCommitment2.Dashed = true;
      this.pntNewCommitment2.ForeColor = Color.Transparent;
      this.pntNewCommitment2.HorizontalShadowHeight = 5;
      this.pntNewCommitment2.Location = new Point(0x133, 0x8a);
      this.pntNewCommitment2.Name = "pntNewCommitment2";
      this.pntNewCommitment2.NextPoint = this.pntCCO1;
      this.pntNewCommitment2.Size = new Size(1, 1);
      this.pntNewCommitment2.TabIndex = 0x29;
      this.pntNewCommitment2.VerticalShadowWidth = 2;
      this.pntCCO1.AnchorControl = this.imbPJCommitmentChangeOrders;
      this.pntCCO1.AnchorLocation = LinePoint.AnchorSide.LEFT;
      this.pntCCO1.ArrowCap = false;
      this.pntCCO1.BackColor = Color.Transparent;
      this.pntCCO1.Dashed = false;
      this.pntCCO1.ForeColor = Color.Transparent;
      this.pntCCO1.HorizontalShadowHeight = 5;
      this.pntCCO1.Location = new Point(0x167, 0x8a);
      this.pntCCO1.Name = "pntCCO1";
      this.pntCCO1.NextPoint = null;
      this.pntCCO1.Size = new Size(1, 1);
      this.pntCCO1.TabIndex = 0x2c;
      this.pntCCO1.VerticalShadowWidth = 2;
      this.pntJC3.AnchorControl = this.imbJobCentral;
      this.pntJC3.AnchorLocation = LinePoint.AnchorSide.RIGHT;
      this.pntJC3.ArrowCap = true;
      this.pntJC3.BackColor = Color.Transparent;
      this.pntJC3.Dashed = false;
      this.pntJC3.ForeColor = Color.Transparent;
      this.pntJC3.HorizontalShadowHeight = 5;
      this.pntJC3.Location = new Point(0x9b, 0x8a);
      this.pntJC3.Name = "pntJC3";
      this.pntJC3.NextPoint = this.pntNewCommitment1;
      this.pntJC3.Size = new Size(1, 1);
      this.pntJC3.TabIndex = 0x2d;
      this.pntJC3.VerticalShadowWidth = 2;
      this.imbJCCommitmentChangeOrders.Caption = "[20I] [13IP]";
      this.imbJCCommitmentChangeOrders.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.imbJCCommitmentChangeOrders.Location = new Point(360, 0x70);
      this.imbJCCommitmentChangeOrders.Name = "imbJCCommitmentChangeOrders";
      this.imbJCCommitmentChangeOrders.ProviderFile = "";
      this.imbJCCommitmentChangeOrders.Size = new Size(0x62, 0x39);
      this.imbJCCommitmentChangeOrders.TabIndex = 0x2e;
      this.imbJCCommitmentChangeOrders.TaskID = "";
      this.imbJCCommitmentChangeOrders.TaskXml = "<TaskElement ActivationType=\"DOT_NET\" Assembly=\"tsDesktopTasks\" Type=\"Sage.ApplicationServices.UI.Desktop.SingleInstanceTask\" Codebase=\"[tspath://shared]\"><TaskInfo ID=\"f7a58e23-a9a1-4899-a568-3d7bda2c96ec\" ShortName=\"[21PI]\" Application=\"tsPath://Accounting.Workstation/JC.EXE\" SolvinorTaskID=\"3090\" NeedContextHelp=\"true\" WindowStrategy=\"WSMDIChild\" LongName=\"JC &gt; [21PI]\"><TaskPolicies><TaskPolicy ActivationType=\"DOT_NET\" Assembly=\"tsShellTaskPolicies\" Type=\"Sage.UI.AppShell.FileExistsPolicy\" Codebase=\"[tspath://shared]\"><PolicyInfo><FileExistsInfo FileSpec=\"tsPath://Accounting.Workstation/JC.EXE\"/></PolicyInfo></TaskPolicy><TaskPolicy ActivationType=\"DOT_NET\" Assembly=\"tsDesktopTaskPolicies\" Type=\"Sage.ApplicationServices.UI.Desktop.TaskSecurityPolicy\" Codebase=\"[tspath://shared]\" Action=\"Custom\"><PolicyInfo><SecurityInfo Solution=\"JC\" FeatureID=\"3090\"/></PolicyInfo></TaskPolicy></TaskPolicies></TaskInfo></TaskElement>";
      this.imbJCOwnerChangeOrders.Caption = "Owner [13IP]";
      this.imbJCOwnerChangeOrders.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.imbJCOwnerChangeOrders.Location = new Point(360, 0xb8);
      this.imbJCOwnerChangeOrders.Name = "imbJCOwnerChangeOrders";
      this.imbJCOwnerChangeOrders.ProviderFile = "JCProvider.acx";
      this.imbJCOwnerChangeOrders.Size = new Size(0x62, 0x39);
      this.imbJCOwnerChangeOrders.TabIndex = 0x2f;
      this.imbJCOwnerChangeOrders.TaskID = "cb92ee41-15d6-4fd8-b279-b9caa9aaa733";
      this.imbJCOwnerChangeOrders.TaskXml = "";
      this.BackColor = SystemColors.Window;
      base.Controls.Add(this.imbJCOwnerChangeOrders);
      base.Controls.Add(this.imbJCCommitmentChangeOrders);
      base.Controls.Add(this.pntJC3);
      base.Controls.Add(this.pntCCO1);
      base.Controls.Add(this.pntOwnerCO1);
      base.Controls.Add(this.pntJC2);
      base.Controls.Add(this.pntNewCommitment2);
      base.Controls.Add(this.pntNewCommitment1);
      base.Controls.Add(this.pntJC1);
      base.Controls.Add(this.imbCustomizePJJob);
      base.Controls.Add(this.imbCustomizeContract);
      base.Controls.Add(this.imbCustomizeJCJob);
      base.Controls.Add(this.imbCopyJob);
      base.Controls.Add(this.imbPost);
      base.Controls.Add(this.lblSetupTasks);
      base.Controls.Add(this.lblAdditionalTasks);
      base.Controls.Add(this.lblCommonWorkflowTasks);
      base.Controls.Add(this.imbImportEstimates);
      base.Controls.Add(this.imbMiscWorksheetEntries);
      base.Controls.Add(this.imbDirectCosts);
      base.Controls.Add(this.pnlEntrySetup);
      base.Controls.Add(this.pnlCommonAdditional);
      base.Controls.Add(this.imbPJOwnerChangeOrders);
      base.Controls.Add(this.imbPJCommitmentChangeOrders);
      base.Controls.Add(this.imbChangeRequest);
      base.Controls.Add(this.imbNewCommitment);
      base.Controls.Add(this.imbJobCentral);
      this.ForeColor = SystemColors.ControlLightLight;
      base.Name = "JobCostPage";
      base.Controls.SetChildIndex(this.conAssistance, 0);
      base.Controls.SetChildIndex(this.imbJobCentral, 0);
      base.Controls.SetChildIndex(this.imbNewCommitment, 0);
      base.Controls.SetChildIndex(this.imbChangeRequest, 0);
      base.Controls.SetChildIndex(this.imbPJCommitmentChangeOrders, 0);
      base.Controls.SetChildIndex(this.imbPJOwnerChangeOrders, 0);
      base.Controls.SetChildIndex(this.pnlCommonAdditional, 0);
      base.Controls.SetChildIndex(this.pnlEntrySetup, 0);
      base.Controls.SetChildIndex(this.imbDirectCosts, 0);
      base.Controls.SetChildIndex(this.imbMiscWorksheetEntries, 0);
      base.Controls.SetChildIndex(this.imbImportEstimates, 0);
      base.Controls.SetChildIndex(this.lblCommonWorkflowTasks, 0);
      base.Controls.SetChildIndex(this.lblAdditionalTasks, 0);
      base.Controls.SetChildIndex(this.lblSetupTasks, 0);
      base.Controls.SetChildIndex(this.imbPost, 0);
      base.Controls.SetChildIndex(this.imbCopyJob, 0);
      base.Controls.SetChildIndex(this.imbCustomizeJCJob, 0);
      base.Controls.SetChildIndex(this.imbCustomizeContract, 0);
      base.Controls.SetChildIndex(this.imbCustomizePJJob, 0);
      base.Controls.SetChildIndex(this.pntJC1, 0);
      base.Controls.SetChildIndex(this.pntNewCommitment1, 0);
      base.Controls.SetChildIndex(this.pntNewCommitment2, 0);
      base.Controls.SetChildIndex(this.pntJC2, 0);
      base.Controls.SetChildIndex(this.pntOwnerCO1, 0);
      base.Controls.SetChildIndex(this.pntCCO1, 0);
      base.Controls.SetChildIndex(this.pntJC3, 0);
      base.Controls.SetChildIndex(this.imbJCCommitmentChangeOrders, 0);
      base.Controls.SetChildIndex(this.imbJCOwnerChangeOrders, 0);
      base.ResumeLayout(false);
    }
  }
}
