/*
 * Final wizard page that reports how the data move ended and where its journal went. On activation
 * it reads MoveStatus, an optional MoveSummary and the IJournal from the shared working set. It
 * picks a resource string for the title, then shows a link to the saved log, the printer name, or
 * a failure note. It then raises DisableBack so the host can stop the user going back, and
 * clicking the log link opens the saved file through the shell.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using Sage.Business.ELNETIA;


namespace Sage.Windows.Forms.ELNETIA
{
  [SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface")]
	public class FinishPageUIElement : UIElementsBase, IElementTitle
  {
    // <<<< Designer Specific Data >>>>

    // Locals
    #region Local Variables
    private Container components = null;
    private Label logLbl;
    private Label instructionsLbl;
    private ResourceManager _resourceManager;
    private Panel logPnl;
    private LinkLabel logLnkLbl;
    private Panel logLnkPnl;
    private Label locationLbl;
    private Panel locationPnl;
    #endregion
    

    /// <summary>
    /// Default Constructor to create an element with default properties
    /// </summary>
    public FinishPageUIElement(object workingSet) : base(workingSet)
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      this._resourceManager = new ResourceManager( "Sage.Windows.Forms.ELNETIA.StringTable", Assembly.GetExecutingAssembly() );
    }


    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && (components != null) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }


    #region Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.logLbl = new System.Windows.Forms.Label();
      this.instructionsLbl = new System.Windows.Forms.Label();
      this.logPnl = new Panel();
      this.logLnkLbl = new LinkLabel();
      this.logLnkPnl = new Panel();
      this.locationPnl = new Panel();
      this.locationLbl = new Label();
      this.logPnl.SuspendLayout();
      this.logLnkPnl.SuspendLayout();
      this.locationPnl.SuspendLayout();
      this.SuspendLayout();
      // 
      // logLbl
      // 
      this.logLbl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.logLbl.Location = new System.Drawing.Point(0, 0);
      this.logLbl.Name = "logLbl";
      this.logLbl.Size = new System.Drawing.Size(360, 23);
      this.logLbl.TabIndex = 1;
      this.logLbl.Text = "View the log for additional information.";
      // 
      // instructionsLbl
      // 
      this.instructionsLbl.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.instructionsLbl.Location = new System.Drawing.Point(0, 127);
      this.instructionsLbl.Name = "instructionsLbl";
      this.instructionsLbl.Size = new System.Drawing.Size(360, 23);
      this.instructionsLbl.TabIndex = 2;
      this.instructionsLbl.Text = "Click [Finish] to exit the wizard.";
      // 
      // logPnl
      // 
      this.logPnl.Controls.Add(this.logLbl);
      this.logPnl.Dock = DockStyle.Top;
      this.logPnl.Location = new Point(0, 0);
      this.logPnl.Name = "logPnl";
      this.logPnl.Size = new Size(360, 23);
      this.logPnl.TabIndex = 3;
      // 
      // logLnkLbl
      // 
      this.logLnkLbl.Dock = System.Windows.Forms.DockStyle.Top;
      this.logLnkLbl.Location = new System.Drawing.Point(0, 0);
      this.logLnkLbl.Name = "logLnkLbl";
      this.logLnkLbl.Size = new System.Drawing.Size(360, 23);
      this.logLnkLbl.TabIndex = 4;
      this.logLnkLbl.TabStop = true;
      this.logLnkLbl.Text = "View the log.";
      this.logLnkLbl.Click += new EventHandler(this.ViewLog_OnClick);
      // 
      // logLnkPnl
      // 
      this.logLnkPnl.Controls.Add(this.logLnkLbl);
      this.logLnkPnl.Dock = DockStyle.Top;
      this.logLnkPnl.Location = new Point(0, 23);
      this.logLnkPnl.Name = "logLnkPnl";
      this.logLnkPnl.Size = new Size(360, 23);
      this.logLnkPnl.TabIndex = 5;
      // 
      // locationPnl
      // 
      this.locationPnl.Controls.Add(this.locationLbl);
      this.locationPnl.Dock = DockStyle.Fill;
      this.locationPnl.Location = new Point(0, 46);
      this.locationPnl.Name = "locationPnl";
      this.locationPnl.Size = new Size(360, 81);
      this.locationPnl.TabIndex = 6;
      // 
      // locationLbl
      // 
      this.locationLbl.Dock = DockStyle.Fill;
      this.locationLbl.Location = new System.Drawing.Point(0, 0);
      this.locationLbl.Name = "locationLbl";
      this.locationLbl.Size = new System.Drawing.Size(360, 81);
      this.locationLbl.TabIndex = 0;
      // 
      // FinishPageUIElement
      // 
      this.Controls.Add(this.locationPnl);
      this.Controls.Add(this.logLnkPnl);
      this.Controls.Add(this.logPnl);
      this.Controls.Add(this.instructionsLbl);
      this.Name = "FinishPageUIElement";
      this.Size = new System.Drawing.Size(360, 150);
      this.logPnl.ResumeLayout(false);
      this.logLnkPnl.ResumeLayout(false);
      this.locationPnl.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion


    #region Management Methods
    public override bool OnElementActivate()
    {
      // Set the title appropriately according to the move status
      MoveStatus moveStatus = (MoveStatus)Convert.ToInt32(WorkingSetReference().GetValue("MoveStatus"));
      // The working-set value goes through Int32 into the enum. A status outside the three handled
      // cases leaves Title at its previous value, which is empty on first activation.
      switch (moveStatus)
      {
        case MoveStatus.CompletedSuccessfully:
          this.Title = this._resourceManager.GetString("PROCESS_COMPLETE");
          break;
        case MoveStatus.CancelledByUser:
          this.Title = this._resourceManager.GetString("CANCELED");
          break;
        case MoveStatus.CompletedUnsuccessfully:
          this.Title = this._resourceManager.GetString("DID_NOT_COMPLETE");
          break;
      }

      // Set the description appropriately
      if (this.WorkingSetReference().Contains("MoveSummary"))
      {
        // MoveSummary is optional; without it Description keeps whatever it held before.
        string description = this.WorkingSetReference().GetValue("MoveSummary").ToString();
        this.Description = description;
      }

      // There is no null check, so the working set must hold an IJournal under this key before
      // this page is activated.
      IJournal journal = (IJournal)this.WorkingSetReference().GetValue("IJournal");

      // Only a saved file gets the clickable link, because ViewLog_OnClick opens journal.FilePath.
      // A printed log shows a plain label and the printer name. Statuses outside these branches
      // leave panel visibility and the location text unchanged.
      if (journal.Status == JournalStatus.SuccessfullySaved)
      {
        this.logPnl.Visible = false;
        this.logLnkPnl.Visible = true;
        this.locationLbl.Text = String.Format(this._resourceManager.GetString("FILE_LOCATION"), journal.FilePath);
      }
      else if (journal.Status == JournalStatus.SuccessfullyPrinted)
      {
        this.logPnl.Visible = true;
        this.logLnkPnl.Visible = false;
        this.locationLbl.Text = String.Format(this._resourceManager.GetString("PRINTER_LOCATION"), journal.Settings.PrinterName);
      }
      else if (journal.Status == JournalStatus.FiledToSave || journal.Status == JournalStatus.FailedToPrint)
      {
        this.logPnl.Visible = false;
        this.logLnkPnl.Visible = false;
        this.locationLbl.Text = String.Format(this._resourceManager.GetString("FAILED_TO_GENERATE_LOG"));
      }

      // disable the back button because we don't want the user to be able to back up we have completed the move
      if (DisableBack != null)
      {
        // Raised on every activation when anyone is subscribed; the page itself does not touch the
        // Back button.
        DisableBack(this, new EventArgs());
      }
      
      // Let the base handle the activation for us
      return base.OnElementActivate();
    }
    #endregion
    

    #region Properties
    #region Title
    private String _title = String.Empty;
    public String Title
    {
      get 
      { 
        return _title; 
      }
      set 
      { 
        _title = value; 
      }
    }
    #endregion
    #endregion


    #region Events
    public event EventHandler DisableBack;

    private void ViewLog_OnClick(object sender, EventArgs e)
    {
      IJournal journal = (IJournal)this.WorkingSetReference().GetValue("IJournal");

      // With UseShellExecute the path goes to the shell, which opens the file in the program
      // registered for its extension, such as .pdf or .txt from the journal page.
      ProcessStartInfo startInfo = new ProcessStartInfo(journal.FilePath);
      startInfo.UseShellExecute = true;

      Process.Start(startInfo);
    }
    #endregion
	}
}
