/*
 * Restores chosen sample-data sets from .xip archives in a dialog with one checkbox per set. On
 * load, frmMain_Load reads install paths from the General registry key under HKLM, checks that the
 * expected folders and files exist, and sets up the checkboxes through InitCheckBoxes. Finish
 * calls unzipDemoData, which renames each selected data folder out of the way with BackupDirectory
 * and extracts its archive through unzipGruntwork. The Billing set goes through unzipBLGruntwork,
 * which deletes its folder first. Unless the command-line code is exactly "BL", tscfgins.exe runs
 * afterward. A non-empty command-line argument preselects sets by code and clicks Finish
 * automatically, so the refresh runs without user input.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using ZipUtil;

namespace Refresh
{
	public class frmMain : Form
	{
	
		/// <summary>
		/// Holds the first command-line argument, or "" when there is none. Codes are matched as
		/// substrings ("GC", "EC", "HB", "PM", "BL"), so "GCBL" selects both Construction and
		/// Billing.
		/// </summary>
		public string _sampleData = "";
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnFinish;
		/// <summary>
		/// These four paths are filled only by frmMain_Load and are read by the unzip, checkbox and
		/// file-munging code afterward.
		/// </summary>
		private string _accountingFolder;
		private string _refreshFolder;
		private string _dataFolder;
		private string _sharedFolder;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label lblProgress;
		private System.Windows.Forms.Label lblFile;
		private System.Windows.Forms.GroupBox gbxSampleData;
		private System.Windows.Forms.Label lblText;
		private System.Windows.Forms.PictureBox pbxSplash;
		private System.Windows.Forms.CheckBox cbxPropertyManagement;
		private System.Windows.Forms.CheckBox cbxHomeBuilder;
		private System.Windows.Forms.CheckBox cbxElectrical;
		private System.Windows.Forms.CheckBox cbxConstruction;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		/// 
		[STAThread]
		static void Main(string[] args)
		{
			string cmdLine = "";
			
			// Only the first argument is used; any further arguments are ignored.
			if (args.Length < 1)
				cmdLine = "";
			else
				cmdLine = args[0];

			// Blocks until Application.Exit or Close ends the message loop.
			Application.Run(new frmMain(cmdLine));
		}
	
		public frmMain(string cmdLine)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_sampleData = cmdLine;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnFinish = new System.Windows.Forms.Button();
			this.gbxSampleData = new System.Windows.Forms.GroupBox();
			this.lblFile = new System.Windows.Forms.Label();
			this.lblProgress = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.cbxPropertyManagement = new System.Windows.Forms.CheckBox();
			this.cbxHomeBuilder = new System.Windows.Forms.CheckBox();
			this.cbxElectrical = new System.Windows.Forms.CheckBox();
			this.cbxConstruction = new System.Windows.Forms.CheckBox();
			this.lblText = new System.Windows.Forms.Label();
			this.pbxSplash = new System.Windows.Forms.PictureBox();
			this.gbxSampleData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbxSplash)).BeginInit();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(381, 288);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnFinish
			// 
			this.btnFinish.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnFinish.Location = new System.Drawing.Point(301, 288);
			this.btnFinish.Name = "btnFinish";
			this.btnFinish.Size = new System.Drawing.Size(75, 23);
			this.btnFinish.TabIndex = 0;
			this.btnFinish.Text = "&Finish";
			this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
			// 
			// gbxSampleData
			// 
			this.gbxSampleData.Controls.Add(this.lblFile);
			this.gbxSampleData.Controls.Add(this.lblProgress);
			this.gbxSampleData.Controls.Add(this.progressBar);
			this.gbxSampleData.Controls.Add(this.cbxPropertyManagement);
			this.gbxSampleData.Controls.Add(this.cbxHomeBuilder);
			this.gbxSampleData.Controls.Add(this.cbxElectrical);
			this.gbxSampleData.Controls.Add(this.cbxConstruction);
			this.gbxSampleData.Location = new System.Drawing.Point(200, 80);
			this.gbxSampleData.Name = "gbxSampleData";
			this.gbxSampleData.Size = new System.Drawing.Size(256, 200);
			this.gbxSampleData.TabIndex = 2;
			this.gbxSampleData.TabStop = false;
			this.gbxSampleData.Text = "Sample Data";
			// 
			// lblFile
			// 
			this.lblFile.Location = new System.Drawing.Point(16, 176);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new System.Drawing.Size(224, 15);
			this.lblFile.TabIndex = 6;
			this.lblFile.Visible = false;
			// 
			// lblProgress
			// 
			this.lblProgress.Location = new System.Drawing.Point(16, 128);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new System.Drawing.Size(232, 16);
			this.lblProgress.TabIndex = 5;
			this.lblProgress.Visible = false;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(16, 152);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(224, 16);
			this.progressBar.TabIndex = 4;
			this.progressBar.Visible = false;
			// 
			// cbxPropertyManagement
			// 
			this.cbxPropertyManagement.Location = new System.Drawing.Point(16, 96);
			this.cbxPropertyManagement.Name = "cbxPropertyManagement";
			this.cbxPropertyManagement.Size = new System.Drawing.Size(216, 24);
			this.cbxPropertyManagement.TabIndex = 3;
			this.cbxPropertyManagement.Text = "Property Management";
			// 
			// cbxHomeBuilder
			// 
			this.cbxHomeBuilder.Location = new System.Drawing.Point(16, 72);
			this.cbxHomeBuilder.Name = "cbxHomeBuilder";
			this.cbxHomeBuilder.Size = new System.Drawing.Size(216, 24);
			this.cbxHomeBuilder.TabIndex = 2;
			this.cbxHomeBuilder.Text = "Home Builder";
			// 
			// cbxElectrical
			// 
			this.cbxElectrical.Location = new System.Drawing.Point(16, 48);
			this.cbxElectrical.Name = "cbxElectrical";
			this.cbxElectrical.Size = new System.Drawing.Size(216, 24);
			this.cbxElectrical.TabIndex = 1;
			this.cbxElectrical.Text = "Electrical Contractor";
			// 
			// cbxConstruction
			// 
			this.cbxConstruction.Location = new System.Drawing.Point(16, 24);
			this.cbxConstruction.Name = "cbxConstruction";
			this.cbxConstruction.Size = new System.Drawing.Size(216, 24);
			this.cbxConstruction.TabIndex = 0;
			this.cbxConstruction.Text = "Construction";
			// 
			// lblText
			// 
			this.lblText.Location = new System.Drawing.Point(200, 8);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(256, 64);
			this.lblText.TabIndex = 4;
			this.lblText.Text = "Select the type(s) of Sample Data that you wish to restore to the original instal" +
				"led state(s).";
			this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pbxSplash
			// 
			this.pbxSplash.Image = ((System.Drawing.Image)(resources.GetObject("pbxSplash.Image")));
			this.pbxSplash.Location = new System.Drawing.Point(8, 40);
			this.pbxSplash.Name = "pbxSplash";
			this.pbxSplash.Size = new System.Drawing.Size(177, 240);
			this.pbxSplash.TabIndex = 5;
			this.pbxSplash.TabStop = false;
			// 
			// frmMain
			// 
			this.AcceptButton = this.btnFinish;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(471, 323);
			this.Controls.Add(this.pbxSplash);
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.gbxSampleData);
			this.Controls.Add(this.btnFinish);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Sample Data Refresh";
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.gbxSampleData.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbxSplash)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Ends the whole application rather than only closing the dialog.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		/// <summary>
		/// Everything runs on the UI thread, so the explicit Refresh calls are what keep the labels
		/// and progress bar repainting during extraction. The application exits whether the unzip
		/// succeeds or fails.
		/// </summary>
		private void btnFinish_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			btnFinish.Enabled = false;
			btnCancel.Enabled = false;
			lblProgress.Visible = true;
			lblFile.Visible = true;
			progressBar.Visible = true;
			Trace.WriteLine("btnFinish_Click: Just before passing _refreshFolder to unzipDemoData; _refreshFolder='" + _refreshFolder + "'");
			// Returns false at the first set that fails, so any sets handled before it stay
			// refreshed and the later ones are skipped.
			if (unzipDemoData(_refreshFolder))
			{
				lblProgress.Visible = false;
				lblFile.Visible = false;
				progressBar.Visible = false;
				Refresh();
				// The check is for equality, not a substring. "BL" alone skips tscfgins.exe, while
				// "GCBL" or an empty code still runs it.
				if (_sampleData.CompareTo("BL") != 0)
				{
					Trace.WriteLine("btnFinish_Click: Just before doTheFileMunging");
					doTheFileMunging(Application.StartupPath);
				}
			}
			Refresh();
			this.Cursor = Cursors.Default;
			Application.Exit();
		}
			
		/// <summary>
		/// Handles sets in a fixed order: Construction, Electrical, Home Builder, Property
		/// Management, then Billing. A set runs only when its box is both checked and enabled,
		/// because command-line codes can check a box that InitCheckBoxes disabled for a missing
		/// folder or archive.
		/// </summary>
		private bool unzipDemoData(string pRefreshFolder)
		{
			Trace.WriteLine("unzipDemoData: just entering function");
			if (cbxConstruction.Checked && cbxConstruction.Enabled)
			{
				Trace.WriteLine("unzipDemoData: Just before Construction unzipGruntwork");
				if (unzipGruntwork(CN_FOLDER, _dataFolder + @"\" + CN_FOLDER, pRefreshFolder + @"\" + CN_ZIPFILE))
				{
					// POIV Demo Data is in a separate .xip file and is expected to be put 
					// into a single folder.  Check to see if both this new file and this new folder
					// exist.  If so, refresh that as well.
					Trace.WriteLine("unzipDemoData: Just before refreshPoivData");
					// The POIV archive is extracted only after the Construction refresh succeeds,
					// because its target folder lies inside the freshly created Construction
					// folder. It also needs Iv.exe or Po.exe in the shared folder. Its folder gets
					// no separate backup.
					if ((File.Exists(pRefreshFolder + @"\" + POIV_ZIPFILE) == true) 
					     && ((File.Exists(_sharedFolder + "\\Iv.exe") == true)
						 || (File.Exists(_sharedFolder + "\\Po.exe") == true)))
					{
						// Show "Refreshing ..." message
						lblProgress.Text = REFRESHING + POIV_MSG;
						lblProgress.Refresh();
				
						// Unzip the file
						Trace.WriteLine("unzipDemoData: Just before POIV_ZIPFILE");
						// Extraction goes straight into the Construction data folder's POIVData
						// subfolder, with UpdateProgress subscribed to show each file.
						gZipFile zipFile = new gZipFile(pRefreshFolder + @"\" + POIV_ZIPFILE);
						
						zipFile.UnzipProgress += new UnzipProgressEventHandler(this.UpdateProgress);
						zipFile.ExtractAll(_dataFolder + @"\" + POIV_FOLDER);
						zipFile.Close();
					}

				}
				else
				{
					Trace.WriteLine("unzipDemoData: *** Construction Unzip Failed ***");
					return false;
				}
			}

			if (cbxElectrical.Checked && cbxElectrical.Enabled)
			{
				Trace.WriteLine("unzipDemoData: Just before Electrical unzipGruntwork");
				if (!unzipGruntwork(EC_FOLDER, _dataFolder + @"\" + EC_FOLDER, pRefreshFolder + @"\" + EC_ZIPFILE)) 
				{
					Trace.WriteLine("unzipDemoData: *** Electrical Unzip Failed ***");
					return false;
				}
			}

			if (cbxHomeBuilder.Checked && cbxHomeBuilder.Enabled)
			{
				Trace.WriteLine("unzipDemoData: Just before HomeBuilder unzipGruntwork");
				if (!unzipGruntwork(HB_FOLDER, _dataFolder + @"\" + HB_FOLDER, pRefreshFolder + @"\" + HB_ZIPFILE))
				{
					Trace.WriteLine("unzipDemoData: *** HomeBuilder Unzip Failed ***");
					return false;
				}
			}

			if (cbxPropertyManagement.Checked && cbxPropertyManagement.Enabled)
			{
				Trace.WriteLine("unzipDemoData: Just before PropertyManagement unzipGruntwork");
				if (!unzipGruntwork(PM_FOLDER, _dataFolder + @"\" + PM_FOLDER, pRefreshFolder + @"\" + PM_ZIPFILE))
				{
					Trace.WriteLine("unzipDemoData: *** PropertyManagement Unzip Failed ***");
					return false;
				}
			}
			// Billing data is refreshed only when requested on the command line, since it has no
			// checkbox. It is skipped without error when the Accounting\Report folder or the
			// Billing archive is missing, and the method still returns true.
			if (_sampleData.Contains("BL"))
			{
				Trace.WriteLine("unzipDemoData: _sampleData.Contains('BL')");
				bool accountingFolderExists = Directory.Exists(_accountingFolder + @"\Report");
				bool blZipExists = File.Exists(pRefreshFolder + @"\" + BL_ZIPFILE);
				if (accountingFolderExists && blZipExists)
				{
					Trace.WriteLine("unzipDemoData: Just before unzipBLGruntwork");
					// The target becomes the Accounting folder's Report\Sample subfolder, not a
					// folder under _dataFolder.
					if (!unzipBLGruntwork(BL_FOLDER, _accountingFolder + @"\Report\" + BL_FOLDER, pRefreshFolder + @"\" + BL_ZIPFILE))
					{
						Trace.WriteLine("unzipDemoData: *** BL Sample and Blank Data Unzip Failed ***");
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Unlike unzipGruntwork, this replaces the existing folder instead of backing it up: it
		/// clears read-only attributes, deletes the folder recursively, recreates it and extracts
		/// into it. It returns true on every path that does not throw.
		/// </summary>
		private bool unzipBLGruntwork(string pDataFolder, string pTargetFolder, string pZipFilename)
		{
			if (Directory.Exists(pTargetFolder))
			{
				Trace.WriteLine("unzipBLGrunwork: Deleteing old Billing and Blank Sample Data");

				// Show "Deleting ..." message
				lblProgress.Text = DELETING + pDataFolder;
				lblProgress.Refresh();

				DirectoryInfo targetDir = new DirectoryInfo(pTargetFolder);
				// Directory.Delete with recursion throws on read-only entries, so every attribute
				// in the tree is reset to Normal first.
				ClearReadOnlyBits(targetDir);
				Directory.Delete(pTargetFolder, true);
			}
			Trace.WriteLine("unzipBLGrunwork: Refreshing Billing and Blank Sample Data");
			// Show "Refreshing ..." message
			lblProgress.Text = REFRESHING + pDataFolder;
			lblProgress.Refresh();
				
			// Unzip the file
			Directory.CreateDirectory(pTargetFolder);
			gZipFile zipFile = new gZipFile(pZipFilename);
			zipFile.UnzipProgress += new UnzipProgressEventHandler(this.UpdateProgress);
			zipFile.ExtractAll(pTargetFolder);
			zipFile.Close();
			
			return true;
		}

		/// <summary>
		/// Renames the existing target folder to a backup name, recreates an empty folder at the
		/// original path and extracts the archive into it. It returns false, without extracting,
		/// only when no backup name could be used.
		/// </summary>
		private bool unzipGruntwork(string pDataFolder, string pTargetFolder, string pZipFilename)
		{
			// Show "Refreshing ..." message
			lblProgress.Text = REFRESHING + pDataFolder;
			// Refreshed immediately because no message loop runs until the whole refresh finishes.
			lblProgress.Refresh();

			// Backup the current folder.
			if (!BackupDirectory(pTargetFolder))
			{
				Trace.WriteLine("unzipGrunwork: *** BackupDirectory Failed ***");
				return false;
			}
				
			// Unzip the file
			Directory.CreateDirectory(pTargetFolder);
			gZipFile zipFile = new gZipFile(pZipFilename);
			zipFile.UnzipProgress += new UnzipProgressEventHandler(this.UpdateProgress);
			zipFile.ExtractAll(pTargetFolder);
			zipFile.Close();

			return true;
		}

		/// <summary>
		/// Removes any Read-only bits on files that are in the passed DirectoryInfo.
		/// </summary>
		private void ClearReadOnlyBits (DirectoryInfo parentDir)
		{
			// Recurses depth-first and resets the attributes of the folder itself, its files and
			// each subfolder to Normal.
			if (parentDir != null)
			{
				parentDir.Attributes = FileAttributes.Normal;
				foreach (FileInfo file in parentDir.GetFiles())
					file.Attributes = FileAttributes.Normal;
				foreach (DirectoryInfo dir in parentDir.GetDirectories())
					ClearReadOnlyBits(dir);
			}
		}

		/// <summary>
		/// Moves strDir to a sibling named strDir + ".backup." + n. An empty path, a missing folder
		/// or a folder with no files and no subfolders needs no backup and counts as success.
		/// </summary>
		private bool BackupDirectory(string strDir)
		{
			if ((strDir == string.Empty) || !Directory.Exists(strDir) || 
				(((Directory.GetDirectories(strDir).Length == 0) && ((Directory.GetFiles(strDir).Length == 0)))))
			{
				Trace.WriteLine(string.Format("{0} was empty or does not exist.  No need to backup data.  Returning true.", strDir));
				return true;
			}

			string strDirBackup;
			bool bKeepTrying = true;
			// Tries n = 1 through 1999, since the loop stops before MAX_TRIES. Directory.Move
			// fails when the destination already exists, so with "X.backup.1" taken, "X" moves to
			// "X.backup.2".
			for (int iFile = 1; bKeepTrying && (iFile < MAX_TRIES); ++iFile)
			{
				try
				{
					// Create the Backup folder name.
					strDirBackup = strDir + BACKUP_PART + iFile.ToString();

					// Try to rename the folder.
					Directory.Move(strDir, strDirBackup);
					// The first successful move ends the loop. Any exception, whether a name clash
					// or a lock, moves on to the next number.
					bKeepTrying = false;
				}
				catch
				{
					bKeepTrying = true;
				}
			}
			// Still true here only if all 1999 names failed. The user is told, and unzipGruntwork
			// leaves that set unrefreshed.
			if ((bKeepTrying == true))
			{
				string msg = string.Format("Could not backup folder located at:\n{0}\n\nClick [OK] to continue.",
					strDir);
				MessageBox.Show(this, msg, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Launch tscfgins.exe to perform its file-munging bits on the sample data (if any).
		/// </summary>
		/// <param name="pRefreshFolder"></param>
		private void doTheFileMunging(string pRefreshFolder)
		{
			// Receives Application.StartupPath from btnFinish_Click, so the tool is looked for
			// beside this executable.
			string tscfginsEXE = pRefreshFolder + @"\tscfgins.exe";
			if (File.Exists(tscfginsEXE))
			{
				Process proc = new Process();
				try
				{
					proc.StartInfo.FileName  = tscfginsEXE;
					proc.StartInfo.Arguments = "-fix_sample_data";
					proc.StartInfo.UseShellExecute = true;
					proc.StartInfo.ErrorDialog = true;
					proc.Start();
					// Blocks the UI thread until the tool exits, so Application.Exit in
					// btnFinish_Click runs only after it finishes.
					proc.WaitForExit();
					proc.Close();
				}
				catch (System.ComponentModel.Win32Exception ex)
				{
					int errorCode = ex.ErrorCode;
					// Provide context for the exception.
					MessageBox.Show(string.Format(MSG_PROBLEM_TSCFGINSEXE, errorCode.ToString()), MSG_PROBLEM_TSCFGINSEXE_TITLE);
				}
			}
			else
			{
				MessageBox.Show(string.Format(MSG_MISSING_TSCFGINSEXE, tscfginsEXE), MSG_MISSING_TSCFGINSEXE_TITLE);
			}
		}

		/// <summary>
		/// The two verb prefixes are joined with a folder name or POIV_MSG for the progress label,
		/// e.g. "Refreshing PM Sample Data".
		/// </summary>
		public static readonly string DELETING = "Deleting ";
		public static readonly string REFRESHING = "Refreshing ";
		/// <summary>
		/// The folder names are relative to _dataFolder. BL_FOLDER is the exception: it is relative
		/// to the Accounting folder's Report subfolder.
		/// </summary>
		public static readonly string BL_FOLDER = "Sample";
		public static readonly string CN_FOLDER = "Construction Sample Data";
		public static readonly string EC_FOLDER = "Electrical Contractor Sample Data";
		public static readonly string HB_FOLDER = "Home Builder Sample Data";
		public static readonly string PM_FOLDER = "PM Sample Data";
		public static readonly string POIV_FOLDER = @"Construction Sample Data\POIVData";
		public static readonly string POIV_MSG = "POIV Sample Data";
		public static readonly string BL_ZIPFILE = @"Billing Sample data.xip";
		public static readonly string CN_ZIPFILE = @"Ext GC DemoData.xip";
		public static readonly string EC_ZIPFILE = @"Ext EC DemoData.xip";
		public static readonly string HB_ZIPFILE = @"Ext HB DemoData.xip";
		public static readonly string PM_ZIPFILE = @"Ext PM DemoData.xip";
		public static readonly string POIV_ZIPFILE = @"Ext POIV DemoData.xip";
		/// <summary>
		/// Appended to a checkbox caption when that set's archive is missing from the refresh
		/// folder.
		/// </summary>
		public static readonly string MSG_MISSING_ZIP = " - missing .xip file";
		public static readonly string MSG_MISSING_REG_ENTRY_TITLE = "No Path Found";
		public static readonly string MSG_MISSING_REG_ENTRY = "Unable to determine the location where your Solvinor Office software is installed.\n\n" +
			"You should run workstation setup (e.g., ...\\\\<ServerName>\\Solvinor Office\\9.5\\Accounting\\WinInst\\INSTALL.EXE) to configure this workstation to work with the Office software.";
		public static readonly string MSG_MISSING_REFRESH_FOLDER = "Your workstation setting shows that Solvinor Office Refresh zipfiles are located at '{0}'. Refresh Sample Data is unable to find the Solvinor Office Refresh folder at this location.\n\n" +
			"In order to run Refresh Sample Data from this workstation, Solvinor Office software must have been successfully installed from the CD and the Workstation Setup program must have been successfully run on this workstation.";
		public static readonly string MSG_MISSING_SCREEN_FOLDER = "Your workstation setting shows that Solvinor Office software is located at '{0}'. Refresh Sample Data is unable to find Solvinor Office screen files at this location.\n\n" +
			"In order to run Refresh Sample Data from this workstation, Solvinor Office software must have been successfully installed from the CD and the Workstation Setup program must have been successfully run on this workstation.";
		public static readonly string MSG_MISSING_TS_SCR_FILE = "Your workstation setting show Solvinor Office software is located at '{0}'. Refresh Sample Data is unable to find the TS.SCR file in the SCREEN folder at this location.\n\n" +
			"In order to run Refresh Sample Data from this workstation, Solvinor Office software must have been successfully installed from the CD and the Workstation Setup program must have been successfully run on this workstation.";
		public static readonly string MSG_MISSING_DEMO_DATA_FOLDERS_TITLE = "No Data Found";
		/// <summary>
		/// The four placeholders receive the Construction, Electrical, Home Builder and PM
		/// data-folder paths, in that order.
		/// </summary>
		public static readonly string MSG_MISSING_DEMO_DATA_FOLDERS = "Sample data could not be found.\n\n" +
			"To refresh sample data, it must be in the following locations(s):\n  {0}\n  {1}\n  {2}\n  {3}\n\n" +
			"You can also use the Accounting and Management Installation CD to install new sample data.";
		public static readonly string MSG_MISSING_TSCFGINSEXE_TITLE = "Required File Missing";
		public static readonly string MSG_MISSING_TSCFGINSEXE = "File not found :\n{0}";
		public static readonly string MSG_PROBLEM_TSCFGINSEXE_TITLE = "Error";
		public static readonly string MSG_PROBLEM_TSCFGINSEXE = "Error launching: tscfgins.exe\nError code: {0}";
		/// <summary>
		/// Suffix joined to a folder path and a try number to build backup names, e.g. "PM Sample
		/// Data.backup.3".
		/// </summary>
		public static readonly string BACKUP_PART = ".backup.";
		/// <summary>
		/// Exclusive upper bound for the backup number, so at most 1999 names are tried.
		/// </summary>
		public static readonly int MAX_TRIES = 2000;

		/// <summary>
		/// Each failed check throws, so control jumps to one catch that shows the current msgText
		/// and closes the form. Later checks are skipped, and the automatic Finish never runs.
		/// </summary>
		private void frmMain_Load(object sender, System.EventArgs e)
		{
			// These defaults are shown for any failure before a more specific message is set,
			// including a missing registry key or value.
			string msgCaption = MSG_MISSING_REG_ENTRY_TITLE;
			string msgText    = MSG_MISSING_REG_ENTRY;

			try
			{
				Trace.WriteLine("frmMain_Load: Just before OpenSubKey");
				// OpenSubKey returns null for a missing key, and GetValue returns null for a
				// missing value. Either case makes the ToString call throw, which lands in the
				// registry-entry message.
				RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\Solvinor\\General");

				// Get the Application Data Directory
				string registryKeyPath = rk.GetValue("Application Data Directory").ToString();

				// Derive the Data Directory from the registry entry.
				_dataFolder = SetDataPath(registryKeyPath);
				Trace.WriteLine("frmMain_Load: Just after GetValue; _dataFolder='" + _dataFolder + "'");
				// SetDataPath returns "" when the registry path contains no backslash.
				if (_dataFolder.Equals("")) throw new SystemException();
		
				// Derive the Accounting Folder from the registry entry.
				_accountingFolder = SetAccountingPath(registryKeyPath);
				Trace.WriteLine("frmMain_Load: Just after GetValue; _accountingFolder='" + _accountingFolder + "'");
				if (_accountingFolder.Equals("")) throw new SystemException();

				// Derive the Refresh Folder from the registry entry.
				_refreshFolder = SetRefreshPath(registryKeyPath);
				Trace.WriteLine("frmMain_Load: Just after setting _refreshFolder; _refreshFolder='" + _refreshFolder + "'");
				// The refresh folder is derived as <Application Data
				// Directory>\Accounting\WinInst\Refresh and must exist before anything else is
				// checked.
				if (!Directory.Exists(_refreshFolder))
				{
					msgCaption = this.Text;
					msgText = string.Format(MSG_MISSING_REFRESH_FOLDER, _refreshFolder);
					throw new SystemException();
				}

				// Get the Shared folder from the registry.
				_sharedFolder = SetSharedPath(rk.GetValue("Shared Directory").ToString());
				// The shared path comes from the separate "Shared Directory" value and is used
				// only to look for Iv.exe and Po.exe before the POIV refresh.
				Trace.WriteLine("frmMain_Load: Just after GetValue; _sharedFolder='" + _sharedFolder + "'");
				if (_sharedFolder.Equals("")) throw new SystemException();

				// Now, make a couple of sanity checks....
				Trace.WriteLine("frmMain_Load: Just before Screen Directory.Exists");
				// Both the Screen folder and its Ts.scr file must exist under the Accounting
				// folder, or loading stops.
				if (!Directory.Exists(_accountingFolder + @"\Screen"))
				{
					msgCaption = this.Text;
					msgText = string.Format(MSG_MISSING_SCREEN_FOLDER, _accountingFolder);
					throw new SystemException();
				}

				Trace.WriteLine("frmMain_Load: Just before Ts.scr File.Exists");
				if (!File.Exists(_accountingFolder + @"\Screen\Ts.scr"))
				{
					msgCaption = this.Text;
					msgText = string.Format(MSG_MISSING_TS_SCR_FILE, _accountingFolder);
					throw new SystemException();
				}

				// Initialize the checkbox fields on the form: first process the _dataFolder parameter...
				Trace.WriteLine("frmMain_Load: Just before checking if _dataFolder Directory.Exists");
				// These flags say which data folders exist. The form stays open only if at least
				// one of them is present.
				bool cnExists = Directory.Exists(_dataFolder + @"\" + CN_FOLDER);
				bool ecExists = Directory.Exists(_dataFolder + @"\" + EC_FOLDER);
				bool hbExists = Directory.Exists(_dataFolder + @"\" + HB_FOLDER);
				bool pmExists = Directory.Exists(_dataFolder + @"\" + PM_FOLDER);

				if (!(cnExists || ecExists || hbExists || pmExists))
				{
					msgCaption = MSG_MISSING_DEMO_DATA_FOLDERS_TITLE;
					msgText = string.Format(MSG_MISSING_DEMO_DATA_FOLDERS,
						new object[] {_dataFolder + @"\" + CN_FOLDER, _dataFolder + @"\" + EC_FOLDER, _dataFolder + @"\" + HB_FOLDER, _dataFolder + @"\" + PM_FOLDER});
					throw new SystemException();
				}

				Trace.WriteLine("frmMain_Load: Just before InitCheckBoxes");
				// When a command-line code was given, Finish is clicked here during Load. The
				// refresh then runs and the application exits before the form is ever used.
				InitCheckBoxes(cnExists, ecExists, hbExists, pmExists);
				if (_sampleData.CompareTo("") != 0)
				{
					Trace.WriteLine("frmMain_Load: Just before btnFinish.PerformClick()");
					btnFinish.PerformClick();
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
				MessageBox.Show(msgText, msgCaption);
				Close();
			}
		}

		/// <summary>
		/// A box is enabled only when both its data folder and its archive exist. Its checked state
		/// comes from master.abm when no code was given, and from the matching code otherwise. A
		/// box that gets checked while disabled is still skipped by unzipDemoData.
		/// </summary>
		private void InitCheckBoxes(bool pCnExists, bool pEcExists, bool pHbExists, bool pPmExists)
		{
			// Determine if the zipfiles exist
			bool cnZipExists = File.Exists(_refreshFolder + @"\" + CN_ZIPFILE);
			// All four archive paths are built from the refresh folder that frmMain_Load has
			// already checked.
			bool ecZipExists = File.Exists(_refreshFolder + @"\" + EC_ZIPFILE);
			bool hbZipExists = File.Exists(_refreshFolder + @"\" + HB_ZIPFILE);
			bool pmZipExists = File.Exists(_refreshFolder + @"\" + PM_ZIPFILE);

			// Process Construction checkbox first...
			if (!cnZipExists)
				cbxConstruction.Text += MSG_MISSING_ZIP;
			// Reset to unchecked first, so a non-empty code that lacks "GC" leaves the box
			// unchecked.
			cbxConstruction.Enabled = (pCnExists && cnZipExists);
			cbxConstruction.Checked = false;
			// With no code, the box starts checked only if master.abm exists in that data folder.
			if (_sampleData.CompareTo("") == 0) 
				cbxConstruction.Checked = File.Exists(_dataFolder + @"\" + CN_FOLDER + @"\master.abm");
			else if (_sampleData.Contains("GC"))
				cbxConstruction.Checked = true;

			// Process Electrical checkbox
			if (!ecZipExists)
				cbxElectrical.Text += MSG_MISSING_ZIP;
			cbxElectrical.Enabled = (pEcExists && ecZipExists);
			cbxElectrical.Checked = false;
			if (_sampleData.CompareTo("") == 0) 
				cbxElectrical.Checked = File.Exists(_dataFolder + @"\" + EC_FOLDER + @"\master.abm");
			else if (_sampleData.Contains("EC"))
				cbxElectrical.Checked = true;

			// Process HomeBuilder checkbox
			if (!hbZipExists)
				cbxHomeBuilder.Text += MSG_MISSING_ZIP;
			cbxHomeBuilder.Enabled = (pHbExists && hbZipExists);
			cbxHomeBuilder.Checked = false;
			if (_sampleData.CompareTo("") == 0) 
				cbxHomeBuilder.Checked = File.Exists(_dataFolder + @"\" + HB_FOLDER + @"\master.abm");
			else if (_sampleData.Contains("HB"))
				cbxHomeBuilder.Checked = true;

			// Process PropertyManagement checkbox
			if (!pmZipExists)
				cbxPropertyManagement.Text += MSG_MISSING_ZIP;
			cbxPropertyManagement.Enabled = (pPmExists && pmZipExists);
			cbxPropertyManagement.Checked = false;
			if (_sampleData.CompareTo("") == 0) 
				cbxPropertyManagement.Checked = File.Exists(_dataFolder + @"\" + PM_FOLDER + @"\master.abm");
			else if (_sampleData.Contains("PM"))
				cbxPropertyManagement.Checked = true;
		}

		/// <summary>
		/// Strips just one trailing backslash: "C:\A\\" becomes "C:\A\", and "C:\A" is returned
		/// unchanged.
		/// </summary>
		private string RemoveTrailingSlash(string path)
		{
			string pathNoSlash = path;
			if (path.EndsWith(@"\"))
				pathNoSlash = path.Remove(path.Length-1, 1);

			return pathNoSlash;
		}

		/// <summary>
		/// Replaces the last path segment with Data. "C:\X\App" gives "C:\X\Data". A trailing slash
		/// makes the empty segment the one replaced, so "C:\X\App\" gives "C:\X\App\Data". A path
		/// without a backslash makes Substring throw, and "" is returned.
		/// </summary>
		private string SetDataPath(string registryKeyPath)
		{
			string pathDataDir = string.Empty;
	
			// Figure out the expected "Data Dir" path based upon the Application Data Directory.
			Version productVersion = new Version(Application.ProductVersion);
			try
			{
				pathDataDir = registryKeyPath.Substring(0,registryKeyPath.LastIndexOf(@"\")) + @"\Data";
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
				pathDataDir = string.Empty;
			}

			return pathDataDir;
		}

		/// <summary>
		/// For example, "C:\X\App\" becomes "C:\X\App\Accounting\WinInst\Refresh".
		/// </summary>
		private string  SetRefreshPath(string registryKeyPath)
		{
			string refreshPath = RemoveTrailingSlash(registryKeyPath);
			return refreshPath + @"\Accounting\WinInst\Refresh";
		}

		/// <summary>
		/// For example, "C:\X\App" becomes "C:\X\App\Accounting".
		/// </summary>
		private string  SetAccountingPath(string registryKeyPath)
		{
			// We want the registryKeyPath to be set to the Application Data Directory, and this app does not understand
			// multi-version/multi-node installs, so just use what we get out of the registry.
			return RemoveTrailingSlash(registryKeyPath) + @"\Accounting";
		}

		private string  SetSharedPath(string registryKeyPath)
		{
			// "Shared Directory" registry entries are in the root of the General key (not under the Products folders, like Accounting).
			return RemoveTrailingSlash(registryKeyPath);
		}

		/// <summary>
		/// Handles the unzip progress event for every extraction. The progress bar keeps its
		/// default range of 0 to 100, so e.Progress must stay within it or setting Value throws.
		/// </summary>
		public void UpdateProgress(object sender, UnzipProgressEventArgs e)
		{
			progressBar.Value = e.Progress;
			progressBar.Refresh();
			lblFile.Text = e.CurrentFile;
			lblFile.Refresh();
		}
	}
}
