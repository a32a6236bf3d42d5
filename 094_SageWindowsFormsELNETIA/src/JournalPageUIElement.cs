/*
 * Wizard page where the user chooses to save the journal to a .pdf or .txt file or to print it. On
 * activation it copies the journal's FilePath into the text box. On moving forward it validates
 * the choice and writes it back into the shared IJournal; moving back skips both steps. File
 * checks run in this order: empty name, directory shape and access (offering to create a missing
 * folder), extension, a trial open or create of the file, then an overwrite prompt. Each failure
 * shows a message box and keeps the user on the page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Security.AccessControl;
using Sage.Business.ELNETIA;


namespace Sage.Windows.Forms.ELNETIA
{
  public class JournalPageUIElement : UIElementsBase
  {
    #region Designer Items

    private RadioButton SaveToFileRBtn;
    private Panel saveToFilePnl;
    private TextBox fileTxt;
    private Button browseBtn;
    private Panel SaveToFileSpacerPnl;
    private RadioButton printRBtn;
    private Panel printPnl;
    private Button selectPrinterBtn;
    private Panel filePnl;
    private SaveFileDialog saveFileDialog;
    private PrintDialog printDialog;
    private PrintDocument printDocument;
    
    #endregion
   
    #region Local Variables
    private Container components = null;
    private ResourceManager _resourceManager;
    #endregion


    #region Constructors
    /// <summary>
    /// Default Constructor to create an element with default properties
    /// </summary>
    public JournalPageUIElement(object workingSet)  : base(workingSet)
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      this._resourceManager = new ResourceManager( "Sage.Windows.Forms.ELNETIA.StringTable", Assembly.GetExecutingAssembly() );
      this.Description = this._resourceManager.GetString("JOURNAL_SUBTITLE");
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
    #endregion


    #region Designer Generated Methods
    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.SaveToFileRBtn = new System.Windows.Forms.RadioButton();
      this.saveToFilePnl = new System.Windows.Forms.Panel();
      this.filePnl = new System.Windows.Forms.Panel();
      this.fileTxt = new System.Windows.Forms.TextBox();
      this.SaveToFileSpacerPnl = new System.Windows.Forms.Panel();
      this.browseBtn = new System.Windows.Forms.Button();
      this.printRBtn = new System.Windows.Forms.RadioButton();
      this.printPnl = new System.Windows.Forms.Panel();
      this.selectPrinterBtn = new System.Windows.Forms.Button();
      this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
      this.printDialog = new System.Windows.Forms.PrintDialog();
      this.printDocument = new System.Drawing.Printing.PrintDocument();
      this.saveToFilePnl.SuspendLayout();
      this.filePnl.SuspendLayout();
      this.printPnl.SuspendLayout();
      this.SuspendLayout();
      // 
      // SaveToFileRBtn
      // 
      this.SaveToFileRBtn.Checked = true;
      this.SaveToFileRBtn.Dock = System.Windows.Forms.DockStyle.Top;
            this.SaveToFileRBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.SaveToFileRBtn.Location = new System.Drawing.Point(0, 0);
      this.SaveToFileRBtn.Name = "SaveToFileRBtn";
      this.SaveToFileRBtn.Size = new System.Drawing.Size(376, 24);
      this.SaveToFileRBtn.TabIndex = 0;
      this.SaveToFileRBtn.TabStop = true;
      this.SaveToFileRBtn.Text = "Save to file (*.pdf or *.txt only)";
      this.SaveToFileRBtn.CheckedChanged += new System.EventHandler(this.SaveToFile_CheckedChanged);
      // 
      // saveToFilePnl
      // 
      this.saveToFilePnl.Controls.Add(this.filePnl);
      this.saveToFilePnl.Controls.Add(this.SaveToFileSpacerPnl);
      this.saveToFilePnl.Controls.Add(this.browseBtn);
      this.saveToFilePnl.Dock = System.Windows.Forms.DockStyle.Top;
      this.saveToFilePnl.Location = new System.Drawing.Point(0, 24);
      this.saveToFilePnl.Name = "saveToFilePnl";
      this.saveToFilePnl.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
      this.saveToFilePnl.Size = new System.Drawing.Size(376, 23);
      this.saveToFilePnl.TabIndex = 1;
      // 
      // filePnl
      // 
      this.filePnl.Controls.Add(this.fileTxt);
      this.filePnl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.filePnl.Location = new System.Drawing.Point(16, 0);
      this.filePnl.Name = "filePnl";
      this.filePnl.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
      this.filePnl.Size = new System.Drawing.Size(282, 23);
      this.filePnl.TabIndex = 3;
      // 
      // fileTxt
      // 
      this.fileTxt.Dock = System.Windows.Forms.DockStyle.Fill;
      this.fileTxt.Location = new System.Drawing.Point(0, 2);
      this.fileTxt.Name = "fileTxt";
      this.fileTxt.Size = new System.Drawing.Size(282, 20);
      this.fileTxt.TabIndex = 4;
      this.fileTxt.Validating += new CancelEventHandler(fileTxt_Validating);
      // 
      // SaveToFileSpacerPnl
      // 
      this.SaveToFileSpacerPnl.Dock = System.Windows.Forms.DockStyle.Right;
      this.SaveToFileSpacerPnl.Location = new System.Drawing.Point(298, 0);
      this.SaveToFileSpacerPnl.Name = "SaveToFileSpacerPnl";
      this.SaveToFileSpacerPnl.Size = new System.Drawing.Size(3, 23);
      this.SaveToFileSpacerPnl.TabIndex = 5;
      // 
      // browseBtn
      // 
      this.browseBtn.Dock = System.Windows.Forms.DockStyle.Right;
            this.browseBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.browseBtn.Location = new System.Drawing.Point(301, 0);
      this.browseBtn.Name = "browseBtn";
      this.browseBtn.Size = new System.Drawing.Size(75, 23);
      this.browseBtn.TabIndex = 6;
      this.browseBtn.Text = "B&rowse...";
      this.browseBtn.Click += new System.EventHandler(this.BrowseBtn_Click);
      // 
      // printRBtn
      // 
      this.printRBtn.Dock = System.Windows.Forms.DockStyle.Top;
            this.printRBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.printRBtn.Location = new System.Drawing.Point(0, 47);
      this.printRBtn.Name = "printRBtn";
      this.printRBtn.Size = new System.Drawing.Size(376, 24);
      this.printRBtn.TabIndex = 7;
      this.printRBtn.Text = "Print";
      this.printRBtn.CheckedChanged += new System.EventHandler(this.Print_CheckedChanged);
      // 
      // printPnl
      // 
      this.printPnl.Controls.Add(this.selectPrinterBtn);
      this.printPnl.Dock = System.Windows.Forms.DockStyle.Top;
      this.printPnl.Enabled = false;
      this.printPnl.Location = new System.Drawing.Point(0, 71);
      this.printPnl.Name = "printPnl";
      this.printPnl.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
      this.printPnl.Size = new System.Drawing.Size(376, 23);
      this.printPnl.TabIndex = 8;
      // 
      // selectPrinterBtn
      // 
      this.selectPrinterBtn.Dock = System.Windows.Forms.DockStyle.Left;
            this.selectPrinterBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.selectPrinterBtn.Location = new System.Drawing.Point(16, 0);
      this.selectPrinterBtn.Name = "selectPrinterBtn";
      this.selectPrinterBtn.Size = new System.Drawing.Size(96, 23);
      this.selectPrinterBtn.TabIndex = 9;
      this.selectPrinterBtn.Text = "&Select Printer...";
      this.selectPrinterBtn.Click += new System.EventHandler(this.SelectPrinterBtn_Click);
      // 
      // saveFileDialog
      // 
      this.saveFileDialog.DefaultExt = "pdf";
      this.saveFileDialog.Filter = "Plain Text (*.txt)|*.txt|Adobe Portable Document Format (*.pdf)|*.pdf";
      this.saveFileDialog.FilterIndex = 2;
      this.saveFileDialog.OverwritePrompt = false;
      // 
      // printDialog
      // 
      this.printDialog.AllowPrintToFile = false;
      this.printDialog.Document = this.printDocument;
      // 
      // JournalPageUIElement
      // 
      this.Controls.Add(this.printPnl);
      this.Controls.Add(this.printRBtn);
      this.Controls.Add(this.saveToFilePnl);
      this.Controls.Add(this.SaveToFileRBtn);
      this.Name = "JournalPageUIElement";
      this.Size = new System.Drawing.Size(376, 240);
      this.saveToFilePnl.ResumeLayout(false);
      this.filePnl.ResumeLayout(false);
      this.filePnl.PerformLayout();
      this.printPnl.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion


    #region Management Methods
    /// <summary>
    /// Any text the user typed before going Back is replaced by the journal's stored path, because
    /// only forward deactivation stores the text box.
    /// </summary>
    public override bool OnElementActivate()
    {
      IJournal journal = (IJournal)WorkingSetReference().GetValue("IJournal");
      
      // updates the file name text box
      this.fileTxt.Text = journal.FilePath;
      
      return base.OnElementActivate();
    }

    public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
    {
      // Only forward navigation validates and stores; going Back never blocks and leaves the
      // journal unchanged.
      if (eDirection == ElementDeactivationDirection.Forward)
      {
        if (ValidateElement())
        {
          // Store the information
          IJournal journal = (IJournal)WorkingSetReference().GetValue("IJournal");
          // Printing stores only the dialog's PrinterSettings and leaves FilePath as it was.
          // Saving stores the typed path and clears Settings.
          if (this.printRBtn.Checked)
          {
            // this saves the settings for the print page
            journal.Settings = this.printDialog.PrinterSettings;
          }
          else if (this.SaveToFileRBtn.Checked)
          {
            // this saves the file path and removes the printer settings
            journal.FilePath = this.fileTxt.Text;
            journal.Settings = null;
          }
          
          return base.OnElementDeactivate(eDirection);
        }
        else
        {
          // The form contains invalid information, report failure
          return false;
        }
      }
      else
      {
       return base.OnElementDeactivate(eDirection);
      }
    }
    #endregion

    #region Events

    /// <summary>
    /// Both radio buttons sit directly in this control, so WinForms keeps them mutually exclusive.
    /// Each handler enables only the panel under its own button, and printPnl starts disabled to
    /// match the initial Save choice.
    /// </summary>
    private void SaveToFile_CheckedChanged(object sender, EventArgs e)
    {
      this.saveToFilePnl.Enabled = this.SaveToFileRBtn.Checked;
    }

    private void Print_CheckedChanged(object sender, EventArgs e)
    {
      this.printPnl.Enabled = this.printRBtn.Checked;
    }

    /// <summary>
    /// The dialog starts on the PDF filter and does not ask about overwriting, because
    /// ValidateFileName asks that when the page is left.
    /// </summary>
    private void BrowseBtn_Click(object sender, EventArgs e)
    {
      if (this.saveFileDialog.ShowDialog(this) == DialogResult.OK)
      {
        this.fileTxt.Text = this.saveFileDialog.FileName;
      }
    }

    private void SelectPrinterBtn_Click(object sender, EventArgs e)
    {
      // The dialog result is not checked; whatever PrinterSettings the dialog holds are copied
      // into the journal when the page is left forward.
      this.printDialog.ShowDialog(this);
    }
    #endregion


    #region Validation
    private Boolean ValidateElement()
    {
      if (this.SaveToFileRBtn.Checked)
      {
        return ValidateFileName();
      }

      return true;
    }

    private Boolean ValidateFileName()
    {
      String message = String.Empty;

      if (this.fileTxt.Text == String.Empty)
      {
        message = this._resourceManager.GetString("NO_FILE_NAME");
        DisplayError(message);
        return false;
      }

      // ValidateDirectory shows its own messages, so a false result here only needs to be passed
      // on.
      if (ValidateDirectory())
      {
        // Validate the file extension
        String extension = System.IO.Path.GetExtension(this.fileTxt.Text);
        // Upper-casing makes the check case-insensitive, so Log.PDF passes. A name with no
        // extension fails, and the message shows an empty extension.
        if (extension.ToUpper() != ".PDF" && extension.ToUpper() != ".TXT")
        {
          message = String.Format(this._resourceManager.GetString("INVALID_FILE_TYPE"), extension);
          DisplayError(message);
          return false;
        }

        // Validate the file - open it at the same time
        System.IO.FileInfo file = new System.IO.FileInfo(this.fileTxt.Text);
        // Existence is captured before the probe, because the create below would change the
        // answer.
        bool exists = file.Exists;
        try
        {
          if (exists)
          {
            // Opening with FileShare.None throws IOException if another process holds the file. A
            // missing file is created instead, which shows that the folder is writable.
            using (file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None)) {}
          }
          else
          {
            using (System.IO.File.Open(this.fileTxt.Text, FileMode.Create)) {}
          }
        }
        catch (IOException)
        {
          // IOException covers sharing violations. Other failures, such as access denied, fall
          // through to the next handler with a different message.
          message = String.Format(this._resourceManager.GetString("FILE_IN_USE"), this.fileTxt.Text);
          DisplayError(message);
          return false;
        }
        catch (Exception ex)
        {
          message = String.Format(this._resourceManager.GetString("FILE_INACCESSIBLE"), this.fileTxt.Text);
          DisplayError(message);
          Sage.Diagnostics.InfoTrace.WriteLine(this, ex.Message);
          return false;
        }

        // Handle overwritting the file
        if (exists)
        {
          DialogResult result = MessageBox.Show(
            this, 
            String.Format(this._resourceManager.GetString("FILE_EXISTS"), this.fileTxt.Text), 
            this._resourceManager.GetString("JOURNAL_WARNING"),
            MessageBoxButtons.YesNo, 
            MessageBoxIcon.Warning);
          if (result == DialogResult.No)
          {
            return false;
          }
        }
        else 
        {
          // Delete the file
          FileInfo fi = new FileInfo(this.fileTxt.Text);
          // The file did not exist before, so this is the empty file the probe just created;
          // deleting it leaves the disk as it was.
          if (fi.Exists)
          {
            try
            {
              System.IO.File.Delete(this.fileTxt.Text);
            }
            catch (Exception ex)
            {
              message = String.Format(this._resourceManager.GetString("FILE_INACCESSIBLE"), this.fileTxt.Text);
              DisplayError(message);
              Sage.Diagnostics.InfoTrace.WriteLine(this, ex.Message);
              return false;
            }
          }
        }
      }
      else
      {
        return false;
      }

      return true;
    }

    private Boolean ValidateDirectory()
    {
      String message = String.Empty;

      System.IO.DirectoryInfo directory = null;
      try
      {
        // Built only to catch a malformed path, since the DirectoryInfo constructor throws on
        // invalid characters or formats.
        directory = new DirectoryInfo(fileTxt.Text);
      }
      catch (Exception ex)
      {
        message = String.Format(this._resourceManager.GetString("INVALID_DIRECTORY"), this.fileTxt.Text);
        DisplayError(message);
        Sage.Diagnostics.InfoTrace.WriteLine(this, ex.Message);
        return false;
      }

      // GetDirectoryName returns an empty string for a bare name such as log.pdf, which is
      // rejected below. For C:\logs\log.pdf it returns C:\logs.
      String path = System.IO.Path.GetDirectoryName(this.fileTxt.Text);

      // Validate the path - it must have either a '\\' or a ':\\' to check for UNC or Volume
      bool isValid = path != String.Empty;
      if (isValid)
      {
        isValid = PathHasDrive(path) || IsPathUNC(path);
      }
      if (!isValid)
      {
        message = String.Format(this._resourceManager.GetString("INVALID_DIRECTORY"), this.fileTxt.Text);
        DisplayError(message);
        return false;
      }

      // Make sure the path is not just a volume
      if (PathHasDrive(path))
      {
        // For a drive-relative path such as C:log.pdf the root is C: with no separator, so it is
        // rejected. C:\logs\log.pdf gives C:\ and passes.
        String drive = System.IO.Path.GetPathRoot(this.fileTxt.Text);
        if (!drive.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) &&
            !drive.EndsWith(System.IO.Path.AltDirectorySeparatorChar.ToString()))
        {
          message = String.Format(this._resourceManager.GetString("INVALID_DIRECTORY"), this.fileTxt.Text);
          DisplayError(message);
          return false;
        }
      }

      DirectoryInfo directoryIsValid = new DirectoryInfo(path);

      // Check to see if we have permissions on that directory
      try
      {
        // Used as an access probe. A missing directory is let through so the next step can offer
        // to create it; any other failure, such as missing permission, stops validation.
        DirectorySecurity directorySecurity = directoryIsValid.GetAccessControl();
      }
      catch (Exception ex)
      {
        DirectoryNotFoundException dnfEx = ex as DirectoryNotFoundException;
        if (dnfEx == null)
        {
          message = String.Format(this._resourceManager.GetString("DIRECTORY_ACCESS_ERROR"), path);
          DisplayError(message);
          Sage.Diagnostics.InfoTrace.WriteLine(this, ex.Message);
          return false;
        }
      }

      // Check to see if the directory exists - if not try to create the directory
      if (!directoryIsValid.Exists)
      {
        message = String.Format(this._resourceManager.GetString("DIRECTORY_DOES_NOT_EXIST"), path);
        DialogResult result = MessageBox.Show(
          this, 
          message, 
          this._resourceManager.GetString("JOURNAL_WARNING"),
          MessageBoxButtons.YesNo, 
          MessageBoxIcon.Warning);
        if (result == DialogResult.Yes)
        {
          try
          {
            directoryIsValid.Create();
          }
          catch (Exception ex)
          {
            String directoryError = String.Format(this._resourceManager.GetString("DIRECTORY_ACCESS_ERROR"), path);
            // The access-error text is nested inside the creation-error text as its argument.
            message = String.Format(this._resourceManager.GetString("DIRECTORY_CREATION_ERROR"), directoryError);
            DisplayError(message);
            Sage.Diagnostics.InfoTrace.WriteLine(this, ex.Message);
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      return true;
    }

    private Boolean PathHasDrive(String path)
    {
      // Any volume separator anywhere in the path counts, for example C:\logs.
      if (path.IndexOf(Path.VolumeSeparatorChar.ToString()) == -1)
      {
        return false;
      }

      return true;
    }

    private Boolean IsPathUNC(String path)
    {
      // Needs two leading directory separators, so \\server\share counts as UNC while
      // //server/share does not.
      if (path.StartsWith(String.Format("{0}{0}", Path.DirectorySeparatorChar.ToString())))
      {
        return true;
      }

      return false;
    }

    private void DisplayError(String message)
    {
      MessageBox.Show(this, message, this._resourceManager.GetString("JOURNAL_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
    #endregion

    private void fileTxt_Validating(object sender, CancelEventArgs e)
    {
      try
      {
        // Runs when the text box loses focus. C:\logs\journal becomes C:\logs\journal.pdf, while
        // empty text is left alone. An exception from the path check leaves the text as typed.
        if (this.fileTxt.Text != String.Empty && !Path.HasExtension(this.fileTxt.Text))
        {
          this.fileTxt.Text += ".pdf";
        }
      }
      catch (Exception)
      {
      }
    }
  }
}
