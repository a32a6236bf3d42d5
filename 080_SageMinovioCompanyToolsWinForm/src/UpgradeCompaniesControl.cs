/*
 * Shows each company as a parent node in a checkable tree, with one child node per data folder
 * that carries an editable description box, and writes the checked folders back through a company
 * management service. On load, companies and folders come from the service's tables. If the
 * company table has no rows, the lists are rebuilt from disk instead, by copying each listed
 * folder's ts.ctl to a temporary folder and reading the company name, description and type from
 * the copy. Checking a folder enables its description box and raises SelectionStatusChanged.
 * Leaving a description box checks it for being blank or duplicated within the same company.
 * UpdateCompanyAndFolders must run before GetSelectedFolderList and UpdateControlFileDescriptions,
 * because it sets the upgrade flags and creates the path-to-description map that those two read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Interop.tsDataFolder;
using Interop.tsUtil;
using Sage.Business.ELNETIA;
using Sage.Business.Shared;
using Sage.Windows.Forms.ELNETIA.Controls;
using Sage.Windows.Forms.Controls;
using Syncfusion.Windows.Forms.Tools;

namespace Sage.Minovio.CompanyToolsWinForm
{
    /// <summary>
    /// A tree based control for displaying companies and associated data folders.
    /// </summary>
    public partial class UpgradeCompaniesControl : UserControl
    {
        #region Events
        /// <summary>
        /// Occurs when the selection status of an item is changed.
        /// </summary>
        public event EventHandler SelectionStatusChanged;
        #endregion

        #region Variables
        /// <summary>
        /// Every company row returned by the service; LoadFromDatabase reads the name and id
        /// columns, and an empty table sends loading to disk.
        /// </summary>
        private DataTable _dtCompany;
        /// <summary>
        /// Every company/folder row from the service; each row is matched to its company through
        /// the company id column.
        /// </summary>
        private DataTable _dtFolders;
        /// <summary>
        /// Created on first use by CompanyManagementServiceReference; go through that property
        /// rather than this field.
        /// </summary>
        private CompanyManagementService _compService;
        /// <summary>
        /// One entry per loaded folder. Tree nodes and description boxes hold these same objects in
        /// their Tag, so a description written through a node lands here.
        /// </summary>
        private List<DatafolderInfo> _dataFolderList = new List<DatafolderInfo>();
        /// <summary>
        /// Distinct company names in load order; a company gets a tree node only if its name is in
        /// this list.
        /// </summary>
        private List<string> _companyList = new List<string>();
        /// <summary>
        /// Folder path mapped to description for each folder handled by the last
        /// UpdateCompanyAndFolders call; Add throws if the same path comes twice in one call.
        /// </summary>
        private Dictionary<string, string> _UpdateControlfileDesc;
        /// <summary>
        /// Set when Escape is pressed in a description box, so that the next validation skips its
        /// checks once and then clears the flag.
        /// </summary>
        private bool _bCanceled;
        //declare the help provider and instantiate it
        private Sage.UI.Help.HelpProvider _helpProvider;
        #endregion

        #region Constructors
        public UpgradeCompaniesControl()
        {
            InitializeComponent();
            // Only the instruction text is set here; the tree is filled later, on Load and outside
            // design mode.
            rtfInstructions.Rtf = stringTable.UpgradeInstructionsRtf;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Creates the service on first access and reuses that one instance for every later call.
        /// </summary>
        private CompanyManagementService CompanyManagementServiceReference
        {
            get
            {
                if (_compService == null)
                {
                    _compService = new CompanyManagementService();
                }
                return _compService;
            }
        }

        /// <summary>
        /// Property to assign a help provider instance for the control
        /// </summary>
        [Description("Assign a help provider instance")]
        public Sage.UI.Help.HelpProvider HelpProviderReference
        {
            get
            {
                return _helpProvider;
            }
            set
            {
                _helpProvider = value;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// True when at least one node is checked; the dialog uses this to enable its OK button.
        /// </summary>
        public bool CompanyFoldersSelected()
        {
            return companyList.CheckedNodes.Count > 0;
        }

        /// <summary>
        /// Walks every checked node and skips company nodes, which are the ones with children, so
        /// only folder leaves are written. For each leaf, it copies the text box into the folder's
        /// DatafolderInfo. It then either updates the description, if the service already has an
        /// entry for the path, or adds the company and path, each inside a WaitProgress dialog.
        /// Returns true whenever it completes.
        /// </summary>
        public bool UpdateCompanyAndFolders()
        {
            _UpdateControlfileDesc = new Dictionary<string, string>();
            foreach (TreeNodeAdv node in companyList.CheckedNodes)
            {
                if (!node.HasChildren)
                {
                    // Find the company and data folder based on the id.
                    DatafolderInfo datafolder = node.Tag as DatafolderInfo;
                    // The custom control attached in PopulateTreeControl is the description
                    // TextBox.
                    TextBox descriptionControl = node.CustomControl as TextBox;
                    // Get the description from the description textbox.
                    datafolder.FolderDescription = descriptionControl.Text;

                    // An existing entry for the path means only the description changes; otherwise
                    // the company and folder are registered together.
                    if (CompanyManagementServiceReference.DataFolderEntryExists(datafolder.FolderPath))
                    {
                        string sMessage = string.Format(Thread.CurrentThread.CurrentUICulture, "Updating the folder Description for '{0}'", datafolder.FolderPath);
                        WaitProgress.ShowDialog(UpdateFolderDescription, new object[]{datafolder}, sMessage);
                    }
                    else
                    {
                        string sMessage = string.Format(Thread.CurrentThread.CurrentUICulture, "Setting up folder '{0}' for '{1}' company", datafolder.FolderPath, datafolder.CompanyName);
                        WaitProgress.ShowDialog(AddCompanyAndFolder, new object[]{datafolder}, sMessage);
                    }
                    // Kept for UpdateControlFileDescriptions, which later passes each pair to
                    // DataFolder.SetDataFolderDescription.
                    _UpdateControlfileDesc.Add(datafolder.FolderPath, datafolder.FolderDescription);
                    // GetSelectedFolderList reads this flag to build the upgrade list.
                    datafolder.FolderSelectedForUpgrade = true;
                }
            }
            return true;
        }

        /// <summary>
        /// Replays the path/description pairs from the last UpdateCompanyAndFolders call through a
        /// single DataFolder instance; that call must have run first, since it creates the map.
        /// </summary>
        public void UpdateControlFileDescriptions()
        {
            DataFolder folder = new DataFolder();
            foreach (string sFolderPath in _UpdateControlfileDesc.Keys)
            {
                folder.SetDataFolderDescription(sFolderPath ,_UpdateControlfileDesc[sFolderPath]);
            }
        }
        /// <summary>
        /// WaitProgress worker; the folder arrives as the first element of the parameter array
        /// built in UpdateCompanyAndFolders.
        /// </summary>
        private void UpdateFolderDescription(object sender, WorkerEventArgs args)
        {
            DatafolderInfo datafolder = ((object[])args.Parameters)[0] as DatafolderInfo;
            CompanyManagementServiceReference.UpdateDataFolderDescription(datafolder.CompanyName,
                                                                          datafolder.FolderPath,
                                                                          datafolder.FolderDescription);
        }
        /// <summary>
        /// WaitProgress worker for a folder the service does not know yet; the folder type is
        /// passed as its integer value.
        /// </summary>
        private void AddCompanyAndFolder(object sender, WorkerEventArgs args)
        {
            DatafolderInfo datafolder = ((object[])args.Parameters)[0] as DatafolderInfo;
            CompanyManagementServiceReference.AddCompanyAndPath(datafolder.CompanyName,
                                                                datafolder.FolderPath,
                                                                datafolder.FolderDescription,
                                                                (int)datafolder.FolderType);
        }

        /// <summary>
        /// Returns the paths, in _dataFolderList order, of the folders flagged by
        /// UpdateCompanyAndFolders; the list is empty if none were flagged.
        /// </summary>
        public List<string> GetSelectedFolderList()
        {
            List<string> list = new List<string>();
            foreach (DatafolderInfo info in _dataFolderList)
            {
                if (info.FolderSelectedForUpgrade)
                {
                    list.Add(info.FolderPath);
                }
            }
            return list;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Fills the data lists, falling back to disk when the service reports no companies. It
        /// then adds one parent node per company and, under it, one child for each folder whose
        /// CompanyName matches. The whole folder list is scanned once per company. Existing nodes
        /// are not cleared first; OnLoad is the only caller.
        /// </summary>
        private void PopulateTreeControl()
        {
            // Populate the tree control.
            if (!LoadFromDatabase())
            {
                LoadFromDisk();
            }
            // Populate the UI controls.
            foreach (string sCompany in _companyList)
            {
                // Add the company node.
                TreeNodeAdv companyNode = new TreeNodeAdv(sCompany);
                companyList.Nodes.Add(companyNode);

                foreach (DatafolderInfo companyFolder in _dataFolderList)
                {
                    if (companyFolder.CompanyName == sCompany)
                    {
                        // Add the datafolder node.
                        TreeNodeAdv dataFolderNode = new TreeNodeAdv("");
                        // Add checkbox primitive at index 0
                        dataFolderNode.Primitives.Add(new TreeNodePrimitive(0, PredefinedPrimitiveTypes.CheckBox));
                        // Add image primitive at index 1
                        dataFolderNode.Primitives.Add(new TreeNodePrimitive(1, PredefinedPrimitiveTypes.LeftImages));
                        // Add text primitive at index 2
                        dataFolderNode.Primitives.Add(new TreeNodePrimitive(2, PredefinedPrimitiveTypes.Text));
                        // Add textbox primitive at index 3
                        dataFolderNode.Primitives.Add(new TreeNodePrimitive(3, PredefinedPrimitiveTypes.CustomControl));
                        // Create the TextBox control for the descriptions.
                        TextBox folderDesc = new TextBox();
                        // A fixed width of 314 keeps the description column aligned; the height
                        // stays at the TextBox default, and the node row is sized to match it
                        // below.
                        folderDesc.Size = new Size(314, folderDesc.Height);
                        // Descriptions are capped at 50 characters as they are typed.
                        folderDesc.MaxLength = 50;
                        // Validated fires when focus leaves the box and runs the blank and
                        // duplicate checks; PreviewKeyDown lets Escape skip the next one.
                        folderDesc.Validated += new EventHandler(OnValidateFolderDescription);
                        folderDesc.PreviewKeyDown += new PreviewKeyDownEventHandler(OnPreviewKeyDown);
                        folderDesc.Text = companyFolder.FolderDescription;
                        // The Tag links the box back to its folder, so the duplicate check knows
                        // the company and path.
                        folderDesc.Tag = companyFolder;
                        dataFolderNode.Text = companyFolder.FolderPath;
                        dataFolderNode.CustomControl = folderDesc;

                        // Boxes start disabled; UpdateDescriptionUI enables a box once its node is
                        // checked.
                        dataFolderNode.CustomControl.Enabled = false;
                        // The row takes the text box's height so the box is not clipped.
                        dataFolderNode.Height = folderDesc.Height;
                        dataFolderNode.Tag = companyFolder;
                        companyNode.Nodes.Add(dataFolderNode);
                    }
                }
                //Fix for 06977372 - Select a company and pressing "Home" titled option button becomes dotted square
                //This is standard Microsoft Windows behaviour
                this.companyList.Focus();
                this.companyList.Select();
            }
        }

        private void OnPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Escape only raises the flag; OnValidateFolderDescription consumes it and returns
            // without warning.
            if (e.KeyCode == Keys.Escape)
            {
                _bCanceled = true;
            }
        }

        /// <summary>
        /// Returns false, leaving both lists untouched, only when the service returns no company
        /// rows. Otherwise it clears both lists and, for each company, collects every folder row
        /// with the same id. Example: companies A (id 1) and B (id 2) with folder rows for ids 1
        /// and 1 give two entries for A and a company list of just A, so B gets no node.
        /// </summary>
        private bool LoadFromDatabase()
        {
            _dtCompany = CompanyManagementServiceReference.GetAllCompanies();
            _dtFolders = CompanyManagementServiceReference.GetAllCompaniesAndFolders();
            if (_dtCompany.Rows.Count <= 0)
            {
                return false;
            }
            _dataFolderList.Clear();
            _companyList.Clear();
            //fill the datafolderInfo list and the company List string
            foreach (DataRow companyRow in _dtCompany.Rows)
            {
                // Tracks whether this company matched any folder row, so that companies without
                // folders stay out of the tree.
                bool hasFolders = false;
                string sCompanyName = (string)companyRow[stringTable.DatabaseCompanyNameColumn];
                long lCompanyId = ((long)companyRow[stringTable.DatabaseCompanyIdColumn]);
                foreach (DataRow companyFolderRow in _dtFolders.Rows)
                {
                    if (((long)companyFolderRow[stringTable.DatabaseCompanyIdColumn]) == lCompanyId)
                    {
                        string folderPath =
                            ((string)companyFolderRow[stringTable.DatabaseDataFolderPathColumn]);
                        string folderDescription =
                            ((string)companyFolderRow[stringTable.DatabaseDescriptionColumn]);
                        DataFolderType folderType =
                            (DataFolderType)companyFolderRow[stringTable.DatabaseDataFolderTypeColumn];
                        DatafolderInfo info = new DatafolderInfo();
                        info.CompanyName = sCompanyName;
                        info.FolderPath = folderPath;
                        info.FolderDescription = folderDescription;
                        info.FolderType = folderType;
                        _dataFolderList.Add(info);
                        hasFolders = true;
                    }
                }
                if (hasFolders)
                {
                    _companyList.Add(sCompanyName);
                }
            }
            return true;
        }

        /// <summary>
        /// Rebuilds both lists from the paths given by DataFolderListLoader, reading each path in
        /// its own WaitProgress dialog. Any exception that comes out of that call is swallowed, so
        /// the folder is simply left out of the list.
        /// </summary>
        private void LoadFromDisk()
        {
            _dataFolderList.Clear();
            _companyList.Clear();
            DataFolderListLoader loader = new DataFolderListLoader();
            loader.Load();

            // One DataFolder and one FileTool are shared across all paths and handed to the worker
            // through its parameter array.
            DataFolder folder = new DataFolder();
            FileTool tool = new FileTool();

            foreach (string path in loader.PathList)
            {
                try
                {
                    string sMessage = string.Format(Thread.CurrentThread.CurrentUICulture, "Reading '{0}'", path);
                    WaitProgress.ShowDialog(RetrieveCompanyInformation, new object[]{tool, folder, path}, sMessage);
                }
                catch
                {
                    // Item in the list will not be included.
                }
            }
        }

        /// <summary>
        /// Copies the folder's ts.ctl into a temporary folder and reads the company name,
        /// description and type from that copy. The folder is then appended to the lists with its
        /// original path. The temporary folder is deleted recursively in finally, on success or
        /// failure, so no copy is left behind for the next path.
        /// </summary>
        private void RetrieveCompanyInformation(object sender, WorkerEventArgs args)
        {
            FileTool tool = ((object[])args.Parameters)[0] as FileTool;
            DataFolder folder = ((object[])args.Parameters)[1] as DataFolder;
            string path = (string)((object[])args.Parameters)[2];
            // Create a temporary control file location for this path.
            string tempFolder = System.IO.Path.Combine(
                                    Sage.Configuration.Paths.TempFolder.ToString(),
                                    Sage.Minovio.CompanyToolsWinForm.Properties.Resources.TemporaryControlFileFolderName);
            DirectoryInfo tempInfo = Directory.CreateDirectory(tempFolder);

            try
            {
                DatafolderInfo info = new DatafolderInfo();

                // Build the file names.
                Filenames fileNames = new FilenamesClass();
                string controlFileName = System.IO.Path.Combine(path, "ts.ctl");
                fileNames.Add(controlFileName);
                string destinationFolder = tempInfo.FullName;
                tool.Copy(fileNames, destinationFolder);

                // Retrieve the company name.
                string companyName = null;
                string folderDescription = null;
                // This starting value is replaced by the out argument below.
                DataFolderType folderType = DataFolderType.ControlFile;
                folder.GetDataFolderInformationExclusive(destinationFolder, out companyName, out folderDescription,
                                                         out folderType, true);
                info.CompanyName = companyName;
                info.FolderPath = path;
                info.FolderDescription = folderDescription;
                info.FolderType = folderType;
                _dataFolderList.Add(info);
                // Several folders can share one company, so names are added only once.
                if (!_companyList.Contains(info.CompanyName))
                {
                    _companyList.Add(info.CompanyName);
                }
            }
            finally
            {
                if (Directory.Exists(tempFolder))
                {
                    //Clean up the temp directory.
                    Directory.Delete(tempFolder, true);
                }
            }
        }

        /// <summary>
        /// Updates the folder's text box state, then notifies listeners such as the dialog, which
        /// re-evaluates OK. It repaints last so the new enabled state is drawn.
        /// </summary>
        private void OnAfterCheck(object sender, TreeNodeAdvEventArgs e)
        {
            UpdateDescriptionUI(e.Node);
            // Fire the event so the dialog can be updated.
            if (SelectionStatusChanged != null)
            {
                SelectionStatusChanged(sender, e);
            }
            this.companyList.Refresh();
        }

        /// <summary>
        /// Acts on leaf nodes only: it selects the node and enables its description box exactly
        /// when the node is among the checked nodes; company nodes are left as they are.
        /// </summary>
        private void UpdateDescriptionUI(TreeNodeAdv node)
        {
            if (!node.HasChildren)
            {
                companyList.SelectedNode = node;
                if (node.CustomControl is TextBox)
                {
                    if (companyList.CheckedNodes.Contains(node))
                    {
                        node.CustomControl.Enabled = true;
                    }
                    else
                    {
                        node.CustomControl.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// After Escape it returns once and resets the flag. Otherwise a blank or whitespace-only
        /// description shows a warning, and a non-blank one goes to the duplicate check. Validated
        /// cannot cancel, so the text is kept either way.
        /// </summary>
        private void OnValidateFolderDescription(object sender, EventArgs e)
        {
            if (_bCanceled)
            {
                //Get out if this is canceled.
                _bCanceled = false;
                return;
            }
            if (sender is TextBox)
            {
                TextBox folderDesc = sender as TextBox;

                if (String.IsNullOrEmpty(folderDesc.Text.Trim()))
                {
                    ShowTaskMessageBox(stringTable.UpgradeFolderDescriptionBlankSummary,
                                       stringTable.UpgradeFolderDescriptionBlankDetails,
                                       stringTable.UpgradeFolderDescriptionBlankTitle,
                                       Sage.Minovio.CompanyToolsWinForm.Properties.Resources.UpgradeEmptyFolderDescKey);
                }
                else
                {
                    UniqueDescriptionCheck(folderDesc);
                }
            }
        }

        /// <summary>
        /// Compares the trimmed text with the stored FolderDescription of every other folder of the
        /// same company. Stored values change only in UpdateCompanyAndFolders, so unsaved edits in
        /// other boxes are not compared. Example: company A has folders X 'Main' and Y 'Test';
        /// typing ' Main ' into Y's box matches X after trimming and warns.
        /// </summary>
        private void UniqueDescriptionCheck(TextBox desc)
        {
            //Get The attached DataFolderInformation
            DatafolderInfo currentInfo = desc.Tag as DatafolderInfo;
            if (currentInfo == null)
            {
                return;
            }
            //Goes through all the elements of datafolderinfoList
            foreach (DatafolderInfo datafolder in _dataFolderList)
            {
                if (datafolder.FolderDescription.Trim() == desc.Text.Trim() //Duplicate description and
                    && datafolder.CompanyName == currentInfo.CompanyName    // for same company but
                    && datafolder.FolderPath != currentInfo.FolderPath)     // different folder path.
                {
                    ShowTaskMessageBox(stringTable.UpgradeFolderDescriptionExistsSummary,
                                       stringTable.UpgradeFolderDescriptionExistsDetails,
                                       stringTable.UpgradeFolderDescriptionExistsTitle,
                                       Sage.Minovio.CompanyToolsWinForm.Properties.Resources.UpgradeDuplicateFolderDescKey);
                    // The scan stops at the first match, so at most one warning is shown.
                    return;
                }
            }
        }

        /// <summary>
        /// Shows a warning with a single button labelled Close; the first option flag is true
        /// exactly when a non-empty key is given.
        /// </summary>
        private void ShowTaskMessageBox(string sMessageSummary, string sMessageDetails, string sTitle, string sKey)
        {
            //Setup the button labels.
            Dictionary<DialogResult, string> buttonLabels = new Dictionary<DialogResult, string>();
            buttonLabels.Add(DialogResult.OK, "Close");

            //Show the dialog.
            TaskMessageBoxOptions options = new TaskMessageBoxOptions(!String.IsNullOrEmpty(sKey), //true if a id is specified
                                                                      sKey, //currently working with the given id specified
                                                                      buttonLabels);
            TaskMessageBox.Show(sMessageSummary, sTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, options,
                                sMessageDetails);
        }

        private void OnLoad(object sender, EventArgs e)
        {
            // Skipped at design time so the designer does not query the service or the disk. Help
            // topics come after the tree because they attach to the folder nodes' text boxes.
            if (!DesignMode)
            {
                PopulateTreeControl();
                InitializeHelpTopics();
            }
        }

        /// <summary>
        /// Initialize the help pages for the controls in the UpgradeCompaniesControl
        /// </summary>
        private void InitializeHelpTopics()
        {
            //companyList -> Company List# explains all the Upgrade Companies Window.
            _helpProvider.SetHelpPage(companyList, "Upgrade_Companies_Window\\Upgrade_Companies_Window.htm#Company_List");
            // Each folder node's text box gets the description help page; the provider must be
            // assigned through HelpProviderReference before Load, as the dialog's designer code
            // does.
            if (companyList.Nodes != null)
            {
                foreach (TreeNodeAdv node in companyList.Nodes)
                {
                    foreach (TreeNodeAdv folderNode in node.Nodes)
                    {
                        if (folderNode.CustomControl != null)
                        {
                            //TextBox control for "Data Folder Description"
                            _helpProvider.SetHelpPage(folderNode.CustomControl,
                                                      "Upgrade_Companies_Window\\Upgrade_Companies_Window.htm#Data_Folder_Description");
                        }
                    }
                }
            }
        }

        #endregion

        #region UI Resize
        private void OnResize(object sender, EventArgs e)
        {
            // Keeps the instruction box as wide as the tree, so its text rewraps when the control
            // resizes.
            rtfInstructions.Size = new Size(companyList.Width, rtfInstructions.Height);
        }
        private void OnContentResized(object sender, ContentsResizedEventArgs e)
        {
            // Fits the instruction box to its content; the auto-sizing panel around it then grows
            // or shrinks, and the tree below takes the remaining space.
            rtfInstructions.Size = new Size(e.NewRectangle.Width, e.NewRectangle.Height);
        }
        #endregion
    }
}
