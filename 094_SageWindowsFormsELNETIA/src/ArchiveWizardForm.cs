/*
 * Hosts an ArchiveWizardControl that fills the whole dialog, and turns its events into form
 * behaviour. Initialize and CurrentConnection pass data straight to the control and are meant to
 * be called before the wizard is shown. Cancel and Finish both close the form, but only Finish
 * sets DialogResult.OK. The Closing handler can block any close while the control reports that
 * data is still moving. The form's AcceptButton follows the control's current default button.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Reflection;
using Sage.Data.AOF;
using Sage.Windows.Forms.Controls.WizardComponent;


namespace Sage.Windows.Forms.ELNETIA
{
  /// <summary>
  /// Form hosting the archive wizard control.
  /// </summary>
  public class ArchiveWizardForm : Form
  {
    private ArchiveWizardControl archiveWizardControl;
    private Container components = null;
    private ResourceManager _resourceManager;

    public ArchiveWizardForm()
    {
      //
      // Required for Windows Form Designer support
      //
      this.InitializeComponent();

      //
      // Set our CancelButton
      //
      this.CancelButton = archiveWizardControl.CancelButton as IButtonControl;
      // This is only the first mapping; OnDefaultButtonChanged reads AcceptButton again whenever
      // the control announces a new default, so Enter follows the current page.
      this.AcceptButton = archiveWizardControl.AcceptButton as IButtonControl;

      this._resourceManager = new ResourceManager( "Sage.Windows.Forms.ELNETIA.StringTable", Assembly.GetExecutingAssembly() );
    }

   
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if(disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose( disposing );
    }

   #region Public Methods
    public void Initialize(XmlDocument document, Icon icon, Hashtable clientDataHashTable)
    {
      // Store the icon
      this.Icon = icon;
  
      // The icon goes to the form only; the document and client data table go to the control.
      this.archiveWizardControl.Initialize(document, clientDataHashTable);
    }


    [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
    public Sage.Data.AOF.IConnectionInfo CurrentConnection
    {
      set { archiveWizardControl.CurrentConnection = value; }
    }

   #endregion


    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      archiveWizardControl = new ArchiveWizardControl();
      this.SuspendLayout();
      // 
      // archiveWizardControl
      // 
      archiveWizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
      archiveWizardControl.Location = new System.Drawing.Point(0, 0);
      archiveWizardControl.Name = "archiveWizardControl";
      archiveWizardControl.Size = new System.Drawing.Size(535, 400);
      archiveWizardControl.TabIndex = 0;
      this.archiveWizardControl.CancelClicked += new FrameControlsCancelEventHandler(this.OnCancelClicked);
      this.archiveWizardControl.FinishClicked += new FrameControlsCancelEventHandler(this.OnFinishClicked);
      this.archiveWizardControl.DefaultButtonChanged += new EventHandler(this.OnDefaultButtonChanged);
      // 
      // ArchiveWizardForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(535, 400);
      this.Controls.Add(this.archiveWizardControl);
      this.MinimumSize = new System.Drawing.Size(535, 400);
      this.Name = "ArchiveWizardForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Archive Wizard";
      this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
      this.ResumeLayout(false);
    }
    #endregion

    /// <summary>
    /// Closes without setting DialogResult, so a modal caller gets Cancel, which WinForms reports
    /// for a plain close.
    /// </summary>
    private void OnCancelClicked(object sender, CancelEventArgs e)
    {
      this.Close();
    }

    private void OnFinishClicked(object sender, CancelEventArgs e)
    {
      // Finish is the one way out that ShowDialog reports as completed (1).
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    private void MainForm_Closing(System.Object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Applies to every close path, including Cancel, Finish and the title bar. Setting e.Cancel
      // keeps the form open until the control stops moving data.
      if (archiveWizardControl.MovingData())
      {
        MessageBox.Show(this, this._resourceManager.GetString("CANNOT_CLOSE"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        e.Cancel = true;
      }
    }
    //
    // This function handles the DefaultButtonChanged event of the archiveWizardControl.
    //
    private void OnDefaultButtonChanged(object sender, EventArgs e)
    {
      // Re-read on every change, so a page can switch which button Enter presses.
      this.AcceptButton = this.archiveWizardControl.AcceptButton as IButtonControl;
    }
  }
}
