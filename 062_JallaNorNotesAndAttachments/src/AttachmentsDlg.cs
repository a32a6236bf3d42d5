/*
 * A Windows Forms dialog that lists the attachments of one MINOVIO item in a data-bound grid and
 * lets the user add files (through a file picker or by drag and drop), open them, delete them, and
 * decide on close whether to keep pending edits. Every Show/ShowDialog overload first calls
 * InitializeAttachmentsDlg, which binds the first table of the caller's DataSet to the grid and
 * stores that DataSet and the item row in fields the handlers share. Adding runs
 * VerifyFilesBeingAdded (duplicate and network-share checks) and then AddAttachmentsFromList,
 * which converts paths to UNC form and appends rows through AttachmentsService; deleting marks
 * rows deleted in the same DataSet. Changes stay pending in that DataSet until the caller invokes
 * UpdateAttachments or the closing prompt rejects them. Grid events paint file icons, colour rows
 * whose file is missing, and show per-cell tooltips.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Sage.AOF;
using Sage.Business.AOF;
using Sage.Business.AOF.Services;
using Sage.Business.Security;
using Sage.Diagnostics;
using Sage.IO;
using Sage.Windows.Forms.AOF;
using Sage.Windows.Forms.Controls;
using Sage.Windows.Forms.CompositeControls;
using Sage.PInvoke;
using Constants = Sage.AOF.Constants;

namespace JallaNor.NotesAndAttachments
{
	public class AttachmentsDlg : Form
	{
		#region Private Constructor (to stop Designer from using it)

		/// <summary>
		/// Creates no controls and no service, so an instance built through this constructor cannot
		/// display attachments.
		/// </summary>
		private AttachmentsDlg()
		{}

		#endregion

		#region Public Constructor

		public AttachmentsDlg(AttachmentsService attachmentsService)
		{
			// A null service is rejected before any control exists, because every save and reload
			// goes through it.
			ArgumentValidator.ValidateNonNullReference(attachmentsService, "attachmentsService", "AttachmentsDlg.AttachmentsDlg");
			_attachmentsService = attachmentsService;

			// Must run before the lines below, since it creates gridAttachments, the toolbar
			// buttons and the components container they use.
			InitializeComponent();

			// The tooltip waits 500 ms before first appearing and has no reshow delay when moving
			// between cells; gridAttachments_OnMouseMove changes its text.
			toolTip = new ToolTip();
			toolTip.InitialDelay = _toolTipInitialDelay;
			toolTip.ReshowDelay = 0;
			gridAttachments.Model.Options.WrapCellBehavior = Syncfusion.Windows.Forms.Grid.GridWrapCellBehavior.ResizeCell;

			// Open and Delete stay disabled until a row is selected; SetButtonEnableStatus
			// switches them later.
			SetInitialButonStatus();
			// This subscription is kept apart from the designer wiring so that Dispose can detach
			// it through RemoveEventHandlers.
			AddEventHandlers();
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Displays the Attachments dialog modelessly.  The AttachmentsDlg Title will be a formatted string containing the passed
		/// MINOVIO item's description.
		/// </summary>
		/// <param name="drMinovioItem">Targeted MINOVIO Item data row that will contain attachments.</param>
		/// <param name="attachments">Attachments DataSet which holds all attachments for the MINOVIO Document.</param>
		public void Show(DataRow drMinovioItem, DataSet attachments)
		{
			// The grid is bound and its first row selected before the window appears, so the form
			// opens already populated.
			InitializeAttachmentsDlg(drMinovioItem, attachments, null);
			Show();
		}

		/// <summary>
		/// Displays the Attachments dialog modelessly using a custom dialog title.
		/// </summary>
		/// <param name="drMinovioItem">Targeted MINOVIO Item data row that will contain attachments.</param>
		/// <param name="attachments">Attachments DataSet which holds all attachments for the MINOVIO Document.</param>
		/// <param name="dlgTitle">Custom text to use for the AttachmentsDlg Title.</param>
		public void Show(DataRow drMinovioItem, DataSet attachments, string dlgTitle)
		{
			InitializeAttachmentsDlg(drMinovioItem, attachments, dlgTitle);
			Show();
		}

		/// <summary>
		/// Displays the Attachments dialog modelessly as a top-level window that owns other forms or controls.
		/// The AttachmentsDlg Title will be a formatted string containing the passed MINOVIO item's description.
		/// </summary>
		/// <param name="owner">The IWin32Window that owns the modeless dialog.</param>
		/// <param name="drMinovioItem">Targeted MINOVIO Item data row that will contain attachments.</param>
		/// <param name="attachments">Attachments DataSet which holds all attachments for the MINOVIO Document.</param>
		public void Show(IWin32Window owner, DataRow drMinovioItem, DataSet attachments)
		{
			InitializeAttachmentsDlg(drMinovioItem, attachments, null);
			Show(owner);
		}

		/// <summary>
		/// Displays the Attachments dialog modelessly as a top-level window that owns other forms or controls,
		/// using a custom dialog title.
		/// </summary>
		/// <param name="owner">The IWin32Window that owns the modeless dialog.</param>
		/// <param name="drMinovioItem">Targeted MINOVIO Item data row that will contain attachments.</param>
		/// <param name="attachments">Attachments DataSet which holds all attachments for the MINOVIO Document.</param>
		/// <param name="dlgTitle">Custom text to use for the AttachmentsDlg Title.</param>
		public void Show(IWin32Window owner, DataRow drMinovioItem, DataSet attachments, string dlgTitle)
		{
			InitializeAttachmentsDlg(drMinovioItem, attachments, dlgTitle);
			Show(owner);
		}

		/// <summary>
		/// Displays the Attachments dialog modally.  The AttachmentsDlg Title will be a formatted string containing the passed
		/// MINOVIO item's description.
		/// </summary>
		/// <param name="drMinovioItem">Targeted MINOVIO Item data row that will contain attachments.</param>
		/// <param name="attachments">Attachments DataSet which holds all attachments for the MINOVIO Document.</param>
		public DialogResult ShowDialog(DataRow drMinovioItem, DataSet attachments)
		{
			InitializeAttachmentsDlg(drMinovioItem, attachments, null);
			return ShowDialog();
		}

		/// <summary>
		/// Displays the Attachments dialog modally, using a custom dialog title.
		/// </summary>
		/// <param name="drMinovioItem">Targeted MINOVIO Item data row that will contain attachments.</param>
		/// <param name="attachments">Attachments DataSet which holds all attachments for the MINOVIO Document.</param>
		/// <param name="dlgTitle">Custom text to use for the AttachmentsDlg Title.</param>
		public DialogResult ShowDialog(DataRow drMinovioItem, DataSet attachments, string dlgTitle)
		{
			InitializeAttachmentsDlg(drMinovioItem, attachments, dlgTitle);
			return ShowDialog();
		}

		/// <summary>
		/// Displays the Attachments dialog modally as a top-level window that owns other forms or controls.
		/// The AttachmentsDlg Title will be a formatted string containing the passed MINOVIO item's description.
		/// </summary>
		/// <param name="owner">The IWin32Window that owns the modeless dialog.</param>
		/// <param name="drMinovioItem">Targeted MINOVIO Item data row that will contain attachments.</param>
		/// <param name="attachments">Attachments DataSet which holds all attachments for the MINOVIO Document.</param>
		public DialogResult ShowDialog(IWin32Window owner, DataRow drMinovioItem, DataSet attachments)
		{
			InitializeAttachmentsDlg(drMinovioItem, attachments, null);
			return ShowDialog(owner);
		}

		/// <summary>
		/// Displays the Attachments dialog modally as a top-level window that owns other forms or controls, using a custom dialog title.
		/// </summary>
		/// <param name="owner">The IWin32Window that owns the modeless dialog.</param>
		/// <param name="drMinovioItem">Targeted MINOVIO Item data row that will contain attachments.</param>
		/// <param name="attachments">Attachments DataSet which holds all attachments for the MINOVIO Document.</param>
		/// <param name="dlgTitle">Custom text to use for the AttachmentsDlg Title.</param>
		public DialogResult ShowDialog(IWin32Window owner, DataRow drMinovioItem, DataSet attachments, string dlgTitle)
		{
			InitializeAttachmentsDlg(drMinovioItem, attachments, dlgTitle);
			return ShowDialog(owner);
		}

		/// <summary>
		/// Attempts to update current attachments for the current MINOVIO Item.
		/// If there has been a concurrency violation, the UI is allowed to update the cached
		/// attachment data (as determined by the user) with the latest attachment data from the server
		/// and retry the update. If the user chooses not to update the cached data, the
		/// existing DBConcurrencyException is re-thrown.
		/// </summary>
		public void UpdateAttachments()
		{
			try
			{
				// Sends every pending add, delete and edit in the cached DataSet for this item in
				// one call.
				_attachmentsService.UpdateAttachments(_drMinovioItem, _dsAttachmentsCache);
			}
			catch (DataUpdateException ex)
			{
				// Only a concurrency violation wrapped in DataUpdateException is handled here. If
				// the user answers Yes, the cache is overwritten with server data and the update
				// is retried. If the user answers No, the exception is re-thrown.
				if (ex.InnerException != null && ex.InnerException is DBConcurrencyException)
				{
					if (MessageBoxHelper.Show(this, Resources.MsgAttachmentsConcurrencyViolation, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
					{
						// Server data is copied into _dsAttachmentsCache itself, the DataSet the
						// grid is bound to, rather than replacing the field, so no rebinding is
						// needed.
						NotesAndAttachmentsHelper.CopyDataSet(_attachmentsService.GetAttachments(_drMinovioItem), _dsAttachmentsCache);
						// The retry is recursive: each further concurrency violation asks the user
						// again, and recursion only stops on success, a No answer, or a different
						// error.
						UpdateAttachments();
					}
					else
						throw;
				}
				else
					// There's nothing we can do at this point; let the exception
					// unwind the stack.
					throw;
			}
		}

		#endregion

		#region Protected Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				// The extra grid-model handler is only detached on the disposing path, and only
				// when the designer container exists.
				RemoveEventHandlers();
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Private Methods

        /// <summary>
        /// Requests that the settings coordinator saves the dialog's settings.
        /// </summary>
        private void PersistSettings()
        {
            // Sends a message on the application-domain message board carrying the save-settings
            // descriptor and no payload; whoever listens for it does the actual saving.
            workingSet1.MessageBoard(WorkingSetScope.AppDomain).SendMessage(
                new Sage.Messaging.MessageTypeDescriptor(Constants.RaiseSaveforSettingsCoordinator).Xml,
                null);

            // Set on every pass through On_FormClosing, including a close the user then cancels,
            // and read through WasDirty.
            _wasDirty = true;
        }

        private void SetInitialButonStatus()
		{
			toolStripOpen.Enabled = false;
			toolStripDelete.Enabled = false;
		}

		private void InitializeAttachmentsDlg(DataRow drMinovioItem, DataSet dsAttachments, string dlgTitle)
		{
			ArgumentValidator.ValidateNonNullReference(drMinovioItem, "drMinovioItem", "AttachmentsDlg.InitializeAttachmentsDlg");
			ArgumentValidator.ValidateNonNullReference(dsAttachments, "dsAttachments", "AttachmentsDlg.InitializeAttachmentsDlg");
			// The service checks the DataSet's shape before it is bound, so a wrong structure
			// fails here rather than in grid events.
			AttachmentsService.ValidateAttachmentsDataSet(dsAttachments);

			// Only null selects the default title built from the item description; an empty string
			// is kept as the title.
			if (dlgTitle == null)
				dlgTitle = string.Format(Thread.CurrentThread.CurrentCulture, Resources.AttachmentsDlgDefaultTitle, AttachmentsService.GetMinovioItemDescription(drMinovioItem));
			Text = dlgTitle;
			gridAttachments.Focus();

			// Only the presence of the extended property key matters, not its value.
			_isPervasiveData = dsAttachments.ExtendedProperties.Contains("IsPervasiveData");
			// Removing Description and Owner takes the grid from five bound columns to three, so a
			// later initialization sees a count of 3, which is not above _numColumnsPervasive, and
			// skips the removal.
			if (_isPervasiveData && gridAttachments.GridBoundColumns.Count > _numColumnsPervasive)
			{
				Syncfusion.Windows.Forms.Grid.GridBoundColumn gcDesc = GetColumnForMappingName("Description");
				gridAttachments.GridBoundColumns.Remove(gcDesc);
				Syncfusion.Windows.Forms.Grid.GridBoundColumn gcOwner = GetColumnForMappingName("Owner");
				gridAttachments.GridBoundColumns.Remove(gcOwner);
			}

			// Only the first table of the DataSet is shown and edited.
			gridAttachments.DataSource = dsAttachments.Tables[0];

            // Both fields hold the caller's objects by reference, so deletes and adds made here
            // are visible in the caller's DataSet.
            _dsAttachmentsCache = dsAttachments;
			_drMinovioItem = drMinovioItem;

			// Grid row 1 is the first data row, row 0 being the column header; the binder position
			// is moved as well so the current record matches the selection.
			if (gridAttachments.Model.RowCount > 0)
			{
				//Select first row
				gridAttachments.Selections.Clear();
				gridAttachments.Selections.SelectRange(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(1), true);
				((Syncfusion.Windows.Forms.Grid.GridDataBoundGrid)gridAttachments).Binder.CurrentPosition = ((Syncfusion.Windows.Forms.Grid.GridDataBoundGrid)gridAttachments).Binder.RowIndexToPosition(1);
			}
		}

		/// <summary>
		/// Linear search by exact, case-sensitive mapping name; returns null when no bound column
		/// matches.
		/// </summary>
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn GetColumnForMappingName(string mappingName)
		{
			foreach (Syncfusion.Windows.Forms.Grid.GridBoundColumn gc in gridAttachments.GridBoundColumns)
			{
				if (gc.MappingName == mappingName)
					return gc;
			}
			return null;
		}

		private void AddEventHandlers()
		{
			gridAttachments.Model.QueryColWidth += Model_QueryColWidth;
		}

		private void RemoveEventHandlers()
		{
			gridAttachments.Model.QueryColWidth -= Model_QueryColWidth;
		}

		/// <summary>
		/// Returns true only when the user confirmed and the rows were marked deleted. The
		/// RowsDeleting handler always cancels the grid's own delete, as the rows are deleted here.
		/// </summary>
		private bool DeleteSelectedAttachments()
		{
			bool deleteSuccessful = false;

			// A null or empty selection skips the prompt and returns false.
			List<int> rowsSelected = GridUtility.GetRowNumbersForAnySelection(gridAttachments);
			if (rowsSelected != null && rowsSelected.Count > 0)
			{
				string strMessage = "";
				if (rowsSelected.Count > 1)
					strMessage = string.Format(Thread.CurrentThread.CurrentCulture, Resources.MsgConfirmMultipleAttachmentsDelete, rowsSelected.Count.ToString(CultureInfo.InvariantCulture));
				else
				{
					// With one row selected, the prompt shows the text of grid column 1 on the
					// current cell's row.
					string strName = gridAttachments[((Syncfusion.Windows.Forms.Grid.GridDataBoundGrid)gridAttachments).CurrentCell.RowIndex, 1].Text;
					strMessage = string.Format(Thread.CurrentThread.CurrentCulture, Resources.MsgConfirmAttachmentDelete, strName);
				}

				if (MessageBoxHelper.Show(this, strMessage, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// All selected grid rows are resolved to DataRows before any is deleted, since
					// deleting while resolving could change which record a later grid index maps
					// to.
					List<DataRow> dataRowsForAttachments = new List<DataRow>();
					foreach (int rowSelected in rowsSelected)
					{
						SelectedDataInfo info = GridUtility.GetSelectedDataRowInfo(gridAttachments, rowSelected, 0);
						if (info.Row != null)
							dataRowsForAttachments.Add(info.Row);
					}

					// Delete only marks existing rows as deleted (rows added in this session are
					// removed outright); nothing reaches storage until UpdateAttachments runs.
					foreach (DataRow row in dataRowsForAttachments)
						row.Delete();

					deleteSuccessful = true;
					// The selection is cleared first so that SetButtonEnableStatus then disables
					// Open and Delete.
					gridAttachments.Selections.Clear();
					SetButtonEnableStatus();
				}
			}

			return deleteSuccessful;
		}

		private void OpenSelectedAttachments()
		{
			// Every selected row is opened in turn through the shell, so a multi-row selection
			// launches one program or document per row.
			int locationColIndex = GridUtility.GetColumnIndex(gridAttachments, "Location");
			List<int> rows = GridUtility.GetRowNumbersForAnySelection(gridAttachments);
			foreach (int rowIndex in rows)
			{
				string location = gridAttachments[rowIndex, locationColIndex].Text;
				if (!string.IsNullOrEmpty(location))
				{
					try
					{
						// The Location text is handed to the shell, which opens it with the
						// application registered for it.
						Process.Start(location);
					}
					catch (System.ComponentModel.Win32Exception ex)
					{
						// A failure for one row is reported and the loop continues with the next.
						MessageBoxHelper.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
		}

		/// <summary>
		/// Gets the login name of the current user in an environment specific way. First tries to get the
		/// login name using the same method as items the Logged By property. If it can't get a login name,
		/// we then use the System.Environment class to build a login name with a Domain prepended (DOMAINNAME\login_name).
		/// </summary>
		/// <returns>Formatted login name string.</returns>
		private static string GetCurrentUser()
		{
			string fullUser = SecurityServices.CurrentUserIdentifier();
			if (!string.IsNullOrEmpty(fullUser))
				return fullUser;
			// Example: domain WORK and user name staff1 give WORK\staff1.
			return string.Format(CultureInfo.InvariantCulture, "{0}\\{1}", Environment.UserDomainName, Environment.UserName);
		}

		/// <summary>
		/// This method will loop through all the rows in the attachments grid and add any locations files to a list which is
		/// passed back as the return value. Used to check for duplicate locations in the grid before adding more.
		/// </summary>
		/// <returns>If the grid is empty of attachments, this will return an empty list.</returns>
		private List<string> GetLocationsListFromDlg()
		{
			// Uses grid rows 1 through RowCount inclusive; row 0 is the header and is not read.
			List<string> locations = new List<string>();

			int locationColIndex = GridUtility.GetColumnIndex(gridAttachments, "Location");
			for (int rowIdx = 1; rowIdx <= gridAttachments.Model.RowCount; rowIdx++)
				locations.Add(gridAttachments[rowIdx, locationColIndex].Text);

			return locations;
		}

		private void DisplayDuplicateWarningsOnAdd(List<string> locationsAlreadyInDb)
		{
			// An empty list shows nothing.
			if (locationsAlreadyInDb.Count > 0)
			{
				StringBuilder strBuilder = new StringBuilder();
				// Each location goes on its own line, prefixed with a line break, and the result
				// fills the single placeholder of the chosen message.
				foreach (string loc in locationsAlreadyInDb)
					strBuilder.AppendFormat(Thread.CurrentThread.CurrentCulture, "\r\n{0}", loc);

				string errorMessage;
				// The plural message is chosen for two or more locations, the singular one for
				// exactly one.
				if (locationsAlreadyInDb.Count > 1)
					errorMessage = Resources.MsgFilesAlreadyAttached;
				else
					errorMessage = Resources.MsgFileAlreadyAttached;

				string strMessage = string.Format(Thread.CurrentThread.CurrentCulture, errorMessage, strBuilder.ToString());
				MessageBoxHelper.Show(this, strMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private DialogResult DisplaySharedWarningOnAdd(List<string> filesNotShared)
		{
			if (filesNotShared.Count > 0)
			{
				StringBuilder strBuilder = new StringBuilder();
				foreach (string f in filesNotShared)
					strBuilder.AppendFormat(Thread.CurrentThread.CurrentCulture, "\r\n{0}", f);

				string confirmMessage;
				if (filesNotShared.Count > 1)
					confirmMessage = Resources.MsgWarnOnNonSharedFiles;
				else
					confirmMessage = Resources.MsgWarnOnNonSharedFile;

				string strMessage = string.Format(Thread.CurrentThread.CurrentCulture, confirmMessage, strBuilder.ToString());
				return MessageBoxHelper.Show(this, strMessage, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			}
			// With nothing to warn about, Yes is returned so the caller continues as if the user
			// had agreed.
			return DialogResult.Yes;
		}

        private void AddAttachmentsFromList(string[] locations)
        {
            // This is the table bound in InitializeAttachmentsDlg, so new rows appear in the grid
            // and in the caller's DataSet.
            DataTable dtAttachments = GridUtility.GetDataTableFromDataSource(gridAttachments);

            //we always add this new user to keep this consistent even in the face of changing the backing security provider
            string user = GetCurrentUser();

            foreach (string location in locations)
            {
                // Name and modified time come from the path as given, while the stored location is
                // the UNC form computed next.
                AttachmentInfo fileInfo = AttachmentInfoHelper.GetAttachmentInfo(location);
                string uncFile = GetUNCForFilePath(location);

                // Existence is checked on the converted path; any path that fails File.Exists gets
                // the warning below and is skipped, while the remaining files are still added.
                if (IsAttachmentValid(uncFile))
                {
                    // New attachments are added with an empty description.
                    AttachmentsService.AddNewAttachment(_isPervasiveData, _drMinovioItem, dtAttachments,
                        fileInfo.FileName, "", uncFile, fileInfo.FileModifiedDateTime, user);
                }
                else
                {
                    string errorMessage = string.Format(Thread.CurrentThread.CurrentCulture, Resources.MsgCouldNotAddPathTooLong, uncFile);
                    MessageBoxHelper.Show(this, errorMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void SelectLastRowInGrid()
        {
            // RowCount is the index of the last data row, where added rows appear; an empty grid
            // is left unselected.
            if (gridAttachments.Model.RowCount > 0)
            {
                //Select last row
                gridAttachments.Selections.Clear();
                gridAttachments.Selections.SelectRange(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(gridAttachments.Model.RowCount), true);
                ((Syncfusion.Windows.Forms.Grid.GridDataBoundGrid)gridAttachments).Binder.CurrentPosition = ((Syncfusion.Windows.Forms.Grid.GridDataBoundGrid)gridAttachments).Binder.RowIndexToPosition(gridAttachments.Model.RowCount);
            }
        }

		private void AddAttachments()
		{
			// The FileOk handler runs VerifyFilesBeingAdded while the picker is still open, so
			// reaching this branch means the checks passed.
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				AddAttachmentsFromList(openFileDialog.FileNames);
                // Only the picker path selects the new last row; the drag-and-drop path does not.
                SelectLastRowInGrid();
			}
		}

		private static string GetUNCForFilePath(string fullFilePath)
		{
			string uncFile = fullFilePath;
			// Any exception from the conversion is swallowed and the input path is returned
			// unchanged.
			try
			{
				uncFile = PathUtils.GetUNCPathForFilePath(fullFilePath);
			}
			catch (Exception)
			{
				//probably this file no longer exists; we can safely ignore here
			}
			return uncFile;
		}

		private bool VerifyFilesBeingAdded(string[] locations)
		{
			bool continueProcessing = true;

			// The grid's current Location texts, which are UNC paths when conversion succeeded at
			// add time, are the reference for the duplicate check.
			List<string> locationsAlreadyInDb = GetLocationsListFromDlg();
			List<string> newLocations = new List<string>();
			List<string> filesNotShared = new List<string>();

			foreach (string newFile in locations)
			{
				AttachmentInfo fileInfo = AttachmentInfoHelper.GetAttachmentInfo(newFile);
				// A path for which no attachment info is returned is left out of both the
				// duplicate and the share checks.
				if (fileInfo != null)
				{
					string newFileUNC = newFile;
					// Paths already in UNC form are compared as given; others are converted, and
					// if the result is still not UNC the file is recorded as not shared.
					if (!PathUtils.IsPathUNC(newFile))
					{
						newFileUNC = GetUNCForFilePath(newFile);
						if (!PathUtils.IsPathUNC(newFileUNC))
							filesNotShared.Add(newFileUNC);
					}

					// Comparison is exact, case-sensitive string equality against the grid text;
					// despite its name, newLocations collects the duplicates.
					if (locationsAlreadyInDb.Contains(newFileUNC))
						newLocations.Add(newFileUNC);
				}
			}

			// A single duplicate blocks the whole batch, and the share prompt is then not shown.
			if (newLocations.Count > 0)
			{
				DisplayDuplicateWarningsOnAdd(newLocations);
				continueProcessing = false;
			}

			if (continueProcessing && filesNotShared.Count > 0)
				continueProcessing = DisplaySharedWarningOnAdd(filesNotShared) == DialogResult.Yes;
			return continueProcessing;
		}

		private void SetButtonEnableStatus()
		{
			List<int> selectedRows = GridUtility.GetRowNumbersForAnySelection(gridAttachments);

			// Open and Delete both follow whether at least one row is selected; a null selection
			// list counts as none.
			if (selectedRows != null && selectedRows.Count > 0)
			{
				toolStripOpen.Enabled = true;
				toolStripDelete.Enabled = true;
			}
			else
			{
				toolStripOpen.Enabled = false;
				toolStripDelete.Enabled = false;
			}
		}

		private Image GetImageForRow(int rowIdx)
		{
			SHFILEINFO info = new SHFILEINFO();
			int colIndex = gridAttachments.NameToColIndex("Location");
			// The icon is looked up by the row's Location text, so it reflects the file type the
			// shell associates with that path.
			string fullPathForFile = gridAttachments[rowIdx, colIndex].Text;
			uint flags = 0x101; // SHGFI_ICON | SHGFI_SMALLICON
			IntPtr result = Shell32.SHGetFileInfo(fullPathForFile, 0, ref info, Marshal.SizeOf(info), flags);
			// A zero return means the shell supplied no icon; null is returned and the caller then
			// draws nothing.
			if (result != IntPtr.Zero)
			{
				Bitmap bitmap;
				// The Icon wraps the shell handle without owning it, so the bitmap copy is taken
				// first and the handle is released explicitly with DestroyIcon.
				using (Icon icon = Icon.FromHandle(info.hIcon))
					bitmap = icon.ToBitmap();
				DestroyIcon(info.hIcon);
				return bitmap;
			}
			return null;
		}

		[DllImport("user32.dll")]
		private static extern bool DestroyIcon(IntPtr hIcon);

		/// <summary>
		/// Common method to check if a file exists at a given path.
		/// </summary>
		/// <param name="fullFilePathAndName">Path plus name of file to check</param>
		/// <returns>Whether or not the passed file exists at the given path.</returns>
		private static bool IsAttachmentValid(string fullFilePathAndName)
		{
			// Also false for directories, empty paths and files the process cannot see; it is
			// called from paint and mouse handlers, so each repaint of a row checks the file
			// system.
			return File.Exists(fullFilePathAndName);
		}

		#endregion

		#region Event Handlers

		private void cmdCancel_Click(object sender, EventArgs e)
		{
			// Lets On_FormClosing treat a close started by the Cancel button like a user close,
			// whatever CloseReason reports.
			_cancelled = true;
		}

		private void gridAttachments_OnMouseMove(object sender, MouseEventArgs e)
		{
			int rowIndex;	
			int colIndex;
			bool inGrid = gridAttachments.PointToRowCol(new Point(e.X, e.Y), out rowIndex, out colIndex);
			// Row 0 is the header; only data rows get a tooltip.
			if (inGrid && rowIndex > 0)
			{
				// The tooltip text is only rebuilt when the pointer enters a different cell, not
				// on every mouse move.
				if (colIndex != hoverCol || rowIndex != hoverRow)
				{
					hoverCol = colIndex;
					hoverRow = rowIndex;
					// The tooltip is switched off before the text changes and back on after
					// SetToolTip.
					if (toolTip.Active)
						toolTip.Active = false;

					string tooltipText;
					int locationColIndex = gridAttachments.NameToColIndex("Location");
					// An existing file shows the hovered cell's own text; a missing file shows the
					// broken-link message with the row's location, whichever column is hovered.
					if (IsAttachmentValid(gridAttachments[rowIndex, locationColIndex].Text))
						tooltipText = gridAttachments[hoverRow, hoverCol].Text;
					else
					{
						string loc = gridAttachments[rowIndex, locationColIndex].Text;
						tooltipText = string.Format(Thread.CurrentThread.CurrentCulture, Resources.MsgBrokenLink, loc);
                    }

					toolTip.SetToolTip(gridAttachments, tooltipText);
					toolTip.Active = true;
				}
			}
			else if (!inGrid || rowIndex == 0)
			{
				// Resetting to -1 makes the next data cell entered count as a change, even the one
				// just left.
				hoverCol = -1;
				hoverRow = -1;
				if (toolTip.Active)
					toolTip.Active = false;
			}
		}

		private void Model_QueryColWidth(object sender, Syncfusion.Windows.Forms.Grid.GridRowColSizeEventArgs e)
		{
			// With pervasive data, columns with an index above 3 get zero width; for example,
			// columns 4 and 5 are hidden while 1 to 3 stay visible.
			if (_isPervasiveData && e.Index > _numColumnsPervasive)
			{
				e.Size = 0;
				e.Handled = true;
			}
		}

		private void gridAttachments_OnRowDeleting(object sender, Syncfusion.Windows.Forms.Grid.GridRowRangeEventArgs e)
		{
			// Deletion always goes through the confirmation prompt, and the grid's own removal is
			// always cancelled, whether or not the user confirmed.
			DeleteSelectedAttachments();
			e.Cancel = true;
		}

        private void On_FormClosing(object sender, FormClosingEventArgs e)
		{
            // The flag is cleared at once so a later close is not mistaken for a cancel.
            if (_cancelled || e.CloseReason == CloseReason.UserClosing)
            {
                _cancelled = false;
                // HasChanges covers adds, deletes and edits in any table of the cached DataSet.
                if (_dsAttachmentsCache.HasChanges())
                {
                    string strMessage = String.Format(Thread.CurrentThread.CurrentCulture, Resources.MsgSaveChanges, Resources.MsgAttachments);
                    DialogResult result = MessageBoxHelper.Show(this, strMessage, Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    // Cancel keeps the form open; Yes leaves the changes pending for the caller;
                    // No reverts the DataSet with RejectChanges.
                    if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                    else if (result == DialogResult.No)
                    {
                        _dsAttachmentsCache.RejectChanges();
                    }
                }
            }

            // Runs even when the close was just cancelled.
            PersistSettings();
		}

		private void openFileDialog_OnFileOk(object sender, CancelEventArgs e)
		{
			string[] locations = openFileDialog.FileNames;
     		// Cancelling FileOk keeps the file picker open, so the user can change the selection
     		// after a duplicate or share warning.
     		if (!VerifyFilesBeingAdded(locations))
				e.Cancel = true;
		}

		private void gridAttachments_OnMouseDoubleClick(object sender, MouseEventArgs e)
		{
			int rowIndex;
			int colIndex;
			bool inGrid = gridAttachments.PointToRowCol(new Point(e.X, e.Y), out rowIndex, out colIndex);
			// A left double-click on any data row opens every selected row, not just the clicked
			// one.
			if (inGrid && e.Button == MouseButtons.Left && rowIndex > 0)
				OpenSelectedAttachments();
		}

		private void gridAttachments_OnDragDrop(object sender, DragEventArgs e)
		{
			// The effect starts as None and only becomes Copy after the files pass the checks and
			// are added.
			e.Effect = DragDropEffects.None;
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] locations = (string[])e.Data.GetData(DataFormats.FileDrop);
				if (VerifyFilesBeingAdded(locations))
				{
					AddAttachmentsFromList(locations);
					e.Effect = DragDropEffects.Copy;
				}
			}
		}

		private void gridAttachments_OnDragOver(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.None;
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] locations = (string[])e.Data.GetData(DataFormats.FileDrop);
				bool fileValid = true;
				foreach (string location in locations)
				{
					// Any dropped path that does not exist, including a folder, makes the whole
					// drop unavailable.
					if (!File.Exists(location))
					{
						fileValid = false;
						break;
					}
				}
				if (fileValid)
					e.Effect = DragDropEffects.Copy;
			}
		}

		private void gridAttachments_OnCellClick(object sender, Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs e)
		{
			if (e.MouseEventArgs.Button == MouseButtons.Right && e.RowIndex > 0)
			{
				int locationColIndex = gridAttachments.NameToColIndex("Location");
				string location = gridAttachments[e.RowIndex, locationColIndex].Text;

				// The shell context menu is only shown for a file that exists, at the click's
				// coordinates.
				if (File.Exists(location))
					ContextMenuHelper.DisplayExplorerContextMenu(location, true, this, e.MouseEventArgs.X, e.MouseEventArgs.Y);
			}
		}

		private void gridAttachments_OnCurrentCellActivating(object sender, Syncfusion.Windows.Forms.Grid.GridCurrentCellActivatingEventArgs e)
		{
			// Activation on a read-only cell is redirected to column 0 and the whole row is
			// selected, so clicking read-only columns selects rows instead of entering edit mode.
			if (gridAttachments[e.RowIndex, e.ColIndex].ReadOnly)
			{
				gridAttachments.Selections.SelectRange(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(e.RowIndex), true);
				e.ColIndex = 0;
			}

			SetButtonEnableStatus();
		}

		private void toolStripOpen_Click(object sender, EventArgs e)
		{
			OpenSelectedAttachments();
		}

		private void toolStripAdd_Click(object sender, EventArgs e)
		{
			AddAttachments();
		}

		private void toolStripDelete_Click(object sender, EventArgs e)
		{
			DeleteSelectedAttachments();
		}

		private void toolStripHelp_Click(object sender, EventArgs e)
		{
			MessageBoxHelper.Show("Not implemented yet!!!");
		}

		private void gridAttachments_OnCellDrawn(object sender, Syncfusion.Windows.Forms.Grid.GridDrawCellEventArgs e)
		{
			// Only Name cells on data rows get an icon; every other cell keeps its default
			// drawing.
			int nameColIndex = gridAttachments.NameToColIndex("Name");
			if (e.RowIndex > 0 && e.ColIndex == nameColIndex)
			{
				Image image = null;
				int locationColIndex = gridAttachments.NameToColIndex("Location");
				// Existing files show their shell icon; missing files show the system warning
				// icon.
				if (IsAttachmentValid(gridAttachments[e.RowIndex, locationColIndex].Text))
					image = GetImageForRow(e.RowIndex);
				else
				{
					System.Windows.Forms.ImageList imLst = new ImageList();
					imLst.Images.Add(SystemIcons.Warning);
					image = imLst.Images[0];
				}

				if (image != null)
				{
					e.Style.CellAppearance = Syncfusion.Windows.Forms.Grid.GridCellAppearance.Raised;
					e.Style.TextMargins.Right = image.Width;
					// The image is drawn 3 px in from the left and 1 px down from the cell's top
					// edge.
					Point imagePoint = new Point(e.Bounds.Left + 3, e.Bounds.Top + 1);
					Rectangle imageRect = new Rectangle(imagePoint, image.Size);
					e.Graphics.DrawImage(image, imageRect);
					e.Cancel = true;
				}
			}
		}

		private void gridAttachments_OnPrepareViewStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.GridPrepareViewStyleInfoEventArgs e)
		{
			int locationColIndex = gridAttachments.NameToColIndex("Location");
			if (e.RowIndex > 0)
			{
				string location = gridAttachments[e.RowIndex, locationColIndex].Text;
				if (!IsAttachmentValid(location))
				{
					// A missing file colours the text of every cell in its row red.
					e.Style.TextColor = Color.Red;
					e.Cancel = true;
				}
			}
			int nameColIndex = gridAttachments.NameToColIndex("Name");
			if (e.RowIndex > 0 && e.ColIndex == nameColIndex)
			{
				// The 20 px left margin leaves room in Name cells for the icon painted in
				// gridAttachments_OnCellDrawn.
				e.Style.TextMargins.Left = 20;
				e.Cancel = true;
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Tells whether the dialog has been closed and a save of its settings requested.
		/// </summary>
		public bool WasDirty
		{
			get { return _wasDirty; }
		}

		#endregion

		#region Designer Methods & Declarations

		/// <summary>
		/// Designer layout and wiring: OK and Cancel carry their dialog results and act as accept
		/// and cancel buttons, the grid accepts drops but not new rows typed in, and five columns
		/// are bound by mapping name (Name, Description, FileModifiedTime, Location, Owner), the
		/// names the handlers use to find cells; pervasive data drops Description and Owner,
		/// leaving three.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyleRowHeader = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
			Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyleColHeader = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
			Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyleStandard = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
			Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyleHeader = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
			cmdOk = new Button();
			cmdCancel = new Button();
			gridAttachments = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
			colName = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			colDesc = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			colDate = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			colLocation = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			colOwner = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			openFileDialog = new OpenFileDialog();
			persistWindowStateComponent1 = new PersistWindowStateComponent(components);
			gridColumnSaverAgent1 = new GridColumnSaverAgentSyncfusion();
			workingSet1 = new WorkingSet();
			gridAgentOrganizer1 = new Sage.Windows.Forms.AOF.Design.GridAgentOrganizer(components);
			gridFacilitiesAgent1 = new GridFacilitiesAgent();
			gridShowHideColumnAgent1 = new GridShowHideColumnAgent();
			panel1 = new Panel();
			toolStrip1 = new ToolStrip();
			toolStripAdd = new ToolStripButton();
			toolStripOpen = new ToolStripButton();
			toolStripSeparator1 = new ToolStripSeparator();
			toolStripDelete = new ToolStripButton();
			toolStripHelp = new ToolStripButton();
			((System.ComponentModel.ISupportInitialize)(gridAttachments)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gridAgentOrganizer1)).BeginInit();
			panel1.SuspendLayout();
			toolStrip1.SuspendLayout();
			SuspendLayout();
			//
			// cmdOk
			//
			cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cmdOk.DialogResult = DialogResult.OK;
			cmdOk.FlatStyle = FlatStyle.System;
			cmdOk.Location = new Point(559, 378);
			cmdOk.Name = "cmdOk";
			cmdOk.Size = new Size(75, 23);
			cmdOk.TabIndex = 2;
			cmdOk.Text = global::JallaNor.NotesAndAttachments.Resources.BtnOkTitle;
			cmdOk.UseVisualStyleBackColor = true;
			//
			// cmdCancel
			//
			cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cmdCancel.DialogResult = DialogResult.Cancel;
			cmdCancel.FlatStyle = FlatStyle.System;
			cmdCancel.Location = new Point(640, 378);
			cmdCancel.Name = "cmdCancel";
			cmdCancel.Size = new Size(75, 23);
			cmdCancel.TabIndex = 3;
			cmdCancel.Text = global::JallaNor.NotesAndAttachments.Resources.BtnCancelTitle;
			cmdCancel.UseVisualStyleBackColor = true;
			cmdCancel.Click += new EventHandler(cmdCancel_Click);
			//
			// gridAttachments
			//
			gridAttachments.AllowDragSelectedCols = true;
			gridAttachments.AllowDrop = true;
			gridAttachments.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row
			| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column
			| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell
			| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple
			| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift
			| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard
			| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend
			| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType;
			gridBaseStyleRowHeader.Name = "Row Header";
			gridBaseStyleRowHeader.StyleInfo.BaseStyle = "Header";
			gridBaseStyleRowHeader.StyleInfo.CellType = "RowHeaderCell";
			gridBaseStyleRowHeader.StyleInfo.Enabled = true;
			gridBaseStyleRowHeader.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
			gridBaseStyleColHeader.Name = "Column Header";
			gridBaseStyleColHeader.StyleInfo.BaseStyle = "Header";
			gridBaseStyleColHeader.StyleInfo.CellType = "ColumnHeaderCell";
			gridBaseStyleColHeader.StyleInfo.Enabled = false;
			gridBaseStyleColHeader.StyleInfo.Font.Bold = false;
			gridBaseStyleColHeader.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
			gridBaseStyleStandard.Name = "Standard";
			gridBaseStyleStandard.StyleInfo.CheckBoxOptions.CheckedValue = "True";
			gridBaseStyleStandard.StyleInfo.CheckBoxOptions.UncheckedValue = "False";
			gridBaseStyleStandard.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
			gridBaseStyleHeader.Name = "Header";
			gridBaseStyleHeader.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			gridBaseStyleHeader.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			gridBaseStyleHeader.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			gridBaseStyleHeader.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			gridBaseStyleHeader.StyleInfo.CellType = "Header";
			gridBaseStyleHeader.StyleInfo.Font.Bold = true;
			gridBaseStyleHeader.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
			gridBaseStyleHeader.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
			this.gridAttachments.BaseStylesMap.AddRange(new Syncfusion.Windows.Forms.Grid.GridBaseStyle[] {
            gridBaseStyleRowHeader,
            gridBaseStyleColHeader,
            gridBaseStyleStandard,
            gridBaseStyleHeader});
			this.gridAttachments.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridAttachments.DefaultRowHeight = 21;
			this.gridAttachments.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridAttachments.EnableAddNew = false;
			this.gridAttachments.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
            colName,
            colDesc,
            colDate,
            colLocation,
            colOwner});
			this.gridAttachments.Location = new System.Drawing.Point(0, 25);
			this.gridAttachments.Name = "gridAttachments";
			this.gridAttachments.OptimizeInsertRemoveCells = true;
			this.gridAttachments.Properties.BackgroundColor = System.Drawing.SystemColors.Window;
			this.gridAttachments.Properties.RowHeaders = false;
			this.gridAttachments.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GridFocused;
			this.gridAttachments.Size = new System.Drawing.Size(703, 335);
			this.gridAttachments.SmartSizeBox = false;
			this.gridAttachments.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.DoubleClick;
			this.gridAttachments.TabIndex = 1;
			this.gridAttachments.ThemesEnabled = true;
			this.gridAttachments.UseListChangedEvent = true;
			this.gridAttachments.DragDrop += new DragEventHandler(gridAttachments_OnDragDrop);
			this.gridAttachments.DragOver += new DragEventHandler(gridAttachments_OnDragOver);
			this.gridAttachments.CellClick += new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.gridAttachments_OnCellClick);
			this.gridAttachments.CellDrawn += new Syncfusion.Windows.Forms.Grid.GridDrawCellEventHandler(this.gridAttachments_OnCellDrawn);
			this.gridAttachments.CurrentCellActivating += new Syncfusion.Windows.Forms.Grid.GridCurrentCellActivatingEventHandler(this.gridAttachments_OnCurrentCellActivating);
			this.gridAttachments.MouseDoubleClick += new MouseEventHandler(this.gridAttachments_OnMouseDoubleClick);
			this.gridAttachments.MouseMove += new MouseEventHandler(this.gridAttachments_OnMouseMove);
			this.gridAttachments.RowsDeleting += new Syncfusion.Windows.Forms.Grid.GridRowRangeEventHandler(this.gridAttachments_OnRowDeleting);
			this.gridAttachments.PrepareViewStyleInfo += new Syncfusion.Windows.Forms.Grid.GridPrepareViewStyleInfoEventHandler(this.gridAttachments_OnPrepareViewStyleInfo);
			//
			// colName
			//
			this.colName.HeaderText = "Name";
			this.colName.MappingName = "Name";
			this.colName.ReadOnly = true;
			this.colName.StyleInfo.AutoSize = true;
			this.colName.StyleInfo.CellType = "TextBox";
			this.colName.StyleInfo.Enabled = true;
			this.colName.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.WhiteSmoke);
			this.colName.StyleInfo.MaxLength = 260;
			this.colName.StyleInfo.ReadOnly = true;
			this.colName.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
			this.colName.StyleInfo.WrapText = false;
			//
			// colDesc
			//
			this.colDesc.HeaderText = global::JallaNor.NotesAndAttachments.Resources.ColHeaderDescription;
			this.colDesc.MappingName = "Description";
			this.colDesc.StyleInfo.AutoSize = true;
			this.colDesc.StyleInfo.MaxLength = 100;
			this.colDesc.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
			//
			// colDate
			//
			this.colDate.HeaderText = global::JallaNor.NotesAndAttachments.Resources.ColHeaderDate;
			this.colDate.MappingName = "FileModifiedTime";
			this.colDate.ReadOnly = true;
			this.colDate.StyleInfo.AutoSize = true;
			this.colDate.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.WhiteSmoke);
			this.colDate.StyleInfo.ReadOnly = true;
			this.colDate.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
			//
			// colLocation
			//
			this.colLocation.HeaderText = global::JallaNor.NotesAndAttachments.Resources.ColHeaderLocation;
			this.colLocation.MappingName = "Location";
			this.colLocation.ReadOnly = true;
			this.colLocation.StyleInfo.AutoSize = true;
			this.colLocation.StyleInfo.Enabled = true;
			this.colLocation.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.WhiteSmoke);
			this.colLocation.StyleInfo.MaxLength = 450;
			this.colLocation.StyleInfo.ReadOnly = true;
			this.colLocation.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
			//
			// colOwner
			//
			this.colOwner.HeaderText = global::JallaNor.NotesAndAttachments.Resources.ColHeaderOwner;
			this.colOwner.MappingName = "Owner";
			this.colOwner.ReadOnly = true;
			this.colOwner.StyleInfo.AutoSize = true;
			this.colOwner.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.WhiteSmoke);
			this.colOwner.StyleInfo.ReadOnly = true;
			this.colOwner.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
			//
			// openFileDialog
			//
			openFileDialog.Filter = "All files (*.*)|*.*";
			openFileDialog.Multiselect = true;
			openFileDialog.Title = "Add file(s)";
			openFileDialog.FileOk += new CancelEventHandler(openFileDialog_OnFileOk);
			//
			// persistWindowStateComponent1
			//
			this.persistWindowStateComponent1.Form = this;
			this.persistWindowStateComponent1.PersistenceEnabled = true;
			this.persistWindowStateComponent1.SettingsFileName = "WindowState-Attachments";
			this.persistWindowStateComponent1.SettingsFolderName = "Attachments";
			//
			// gridColumnSaverAgent1
			//
			this.gridColumnSaverAgent1.InstanceName = "AttachmentsDlg";
			this.gridColumnSaverAgent1.SettingsCoordinator = "SettingsCoordinator";
			//
			// gridAgentOrganizer1
			//
			this.gridAgentOrganizer1.ActivationPipeline.Add(this.gridFacilitiesAgent1);
			this.gridAgentOrganizer1.ActivationPipeline.Add(this.gridColumnSaverAgent1);
			this.gridAgentOrganizer1.ActivationPipeline.Add(this.gridShowHideColumnAgent1);
			this.gridAgentOrganizer1.BucketName = "SettingsCoordinator";
			this.gridAgentOrganizer1.ControlColumnsName = "ControlColumns";
			this.gridAgentOrganizer1.DelayActivation = false;
			this.gridAgentOrganizer1.Grid = this.gridAttachments;
			this.gridAgentOrganizer1.GridName = "gridAttachments";
			this.gridAgentOrganizer1.RequiredColumnsName = "RequiredColumns";
			this.gridAgentOrganizer1.SettingsCoordinatorName = "SettingsCoordinator";
			this.gridAgentOrganizer1.workingSet = this.workingSet1;
			//
			// gridFacilitiesAgent1
			//
			this.gridFacilitiesAgent1.BufferColumn = "";
			this.gridFacilitiesAgent1.ControlColumns = "ControlColumns";
			this.gridFacilitiesAgent1.FillLastColumn = true;
			this.gridFacilitiesAgent1.GridHelp = "GridHelp";
			this.gridFacilitiesAgent1.InstanceName = "GridFacilitiesAgent";
			this.gridFacilitiesAgent1.RequiredColumns = "RequiredColumns";
			this.gridFacilitiesAgent1.RowHeaderWidth = 20;
			this.gridFacilitiesAgent1.SelectAll = true;
			//
			// gridShowHideColumnAgent1
			//
			this.gridShowHideColumnAgent1.ControlColumns = "ControlColumns";
			this.gridShowHideColumnAgent1.InstanceName = "GridShowHideColumnAgent";
			this.gridShowHideColumnAgent1.RequiredColumns = "RequiredColumns";
			//
			// panel1
			//
			panel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
			| AnchorStyles.Left)
			| AnchorStyles.Right)));
			panel1.Controls.Add(this.gridAttachments);
			panel1.Controls.Add(this.toolStrip1);
			panel1.Location = new Point(12, 12);
			panel1.Name = "panel1";
			panel1.Size = new Size(703, 360);
			panel1.TabIndex = 7;
			//
			// toolStrip1
			//
			toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip1.Items.AddRange(new ToolStripItem[] {
            toolStripAdd,
            toolStripOpen,
            toolStripSeparator1,
            toolStripDelete,
            toolStripHelp});
			toolStrip1.Location = new Point(0, 0);
			toolStrip1.Name = "toolStrip1";
			toolStrip1.Size = new Size(703, 25);
			toolStrip1.TabIndex = 0;
			//
			// toolStripAdd
			//
			toolStripAdd.Image = ((Image)(global::JallaNor.NotesAndAttachments.Resources.AttachmentAdd));
			toolStripAdd.ImageTransparentColor = Color.Magenta;
			toolStripAdd.Name = "toolStripAdd";
			toolStripAdd.Size = new Size(46, 22);
			toolStripAdd.Text = global::JallaNor.NotesAndAttachments.Resources.BtnAdd;
			toolStripAdd.Click += new EventHandler(toolStripAdd_Click);
			//
			// toolStripOpen
			//
			toolStripOpen.Image = ((Image)(global::JallaNor.NotesAndAttachments.Resources.AttachmentOpen));
			toolStripOpen.ImageTransparentColor = Color.Magenta;
			toolStripOpen.Name = "toolStripOpen";
			toolStripOpen.Size = new Size(53, 22);
			toolStripOpen.Text = global::JallaNor.NotesAndAttachments.Resources.BtnOpen;
			toolStripOpen.Click += new EventHandler(toolStripOpen_Click);
			//
			// toolStripSeparator1
			//
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new Size(6, 25);
			//
			// toolStripDelete
			//
			toolStripDelete.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripDelete.Image = ((Image)(global::JallaNor.NotesAndAttachments.Resources.AttachmentDelete));
			toolStripDelete.ImageTransparentColor = Color.Magenta;
			toolStripDelete.Name = "toolStripDelete";
			toolStripDelete.Size = new Size(23, 22);
			toolStripDelete.Text = global::JallaNor.NotesAndAttachments.Resources.BtnDelete;
			toolStripDelete.Click += new EventHandler(toolStripDelete_Click);
			//
			// toolStripHelp
			//
			toolStripHelp.Alignment = ToolStripItemAlignment.Right;
			toolStripHelp.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripHelp.Image = ((Image)(global::JallaNor.NotesAndAttachments.Resources.Help));
			toolStripHelp.ImageTransparentColor = Color.Magenta;
			toolStripHelp.Name = "toolStripHelp";
			toolStripHelp.Size = new Size(23, 22);
			toolStripHelp.Text = global::JallaNor.NotesAndAttachments.Resources.BtnHelpTitle;
			toolStripHelp.Click += new EventHandler(toolStripHelp_Click);
			//
			// AttachmentsDlg
			//
			AcceptButton = cmdOk;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = cmdCancel;
			ClientSize = new Size(727, 413);
			Controls.Add(panel1);
			Controls.Add(cmdCancel);
			Controls.Add(cmdOk);
			Name = "AttachmentsDlg";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			FormClosing += new FormClosingEventHandler(On_FormClosing);
			((System.ComponentModel.ISupportInitialize)(gridAttachments)).EndInit();
			((System.ComponentModel.ISupportInitialize)(gridAgentOrganizer1)).EndInit();
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			ResumeLayout(false);

		}

		/// <summary>
		/// Designer container; Dispose only detaches handlers and disposes components when it is
		/// non-null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Button cmdOk;
		private Button cmdCancel;
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridAttachments;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn colName;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn colDesc;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn colDate;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn colLocation;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn colOwner;
		private OpenFileDialog openFileDialog;
		private Sage.Windows.Forms.CompositeControls.PersistWindowStateComponent persistWindowStateComponent1;
		private Sage.Windows.Forms.AOF.GridColumnSaverAgentSyncfusion gridColumnSaverAgent1;
		/// <summary>
		/// Supplies the message board used by PersistSettings and is also handed to the grid agent
		/// organizer.
		/// </summary>
		private Sage.AOF.WorkingSet workingSet1;
		private Sage.Windows.Forms.AOF.Design.GridAgentOrganizer gridAgentOrganizer1;
		private Sage.Windows.Forms.AOF.GridFacilitiesAgent gridFacilitiesAgent1;
		private Panel panel1;
		private ToolStrip toolStrip1;
		private ToolStripButton toolStripAdd;
		private ToolStripButton toolStripOpen;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton toolStripDelete;
		private ToolStripButton toolStripHelp;
		private Sage.Windows.Forms.AOF.GridShowHideColumnAgent gridShowHideColumnAgent1;

		#endregion

		#region Private Data Members

		/// <summary>
		/// hoverRow and hoverCol hold the cell under the pointer, with -1 meaning no data cell is
		/// hovered.
		/// </summary>
		private int hoverRow = -1;
		private int hoverCol = -1;
		/// <summary>
		/// Set again on each InitializeAttachmentsDlg call and read by the column-width handler.
		/// </summary>
		private bool _isPervasiveData;
		private ToolTip toolTip;
        /// <summary>
        /// Set by the Cancel button and cleared by On_FormClosing.
        /// </summary>
        private bool _cancelled;
        /// <summary>
        /// The caller's DataSet, kept by reference; grid edits, adds and deletes all land here
        /// until saved or rejected.
        /// </summary>
        private DataSet _dsAttachmentsCache;
		private DataRow _drMinovioItem;
		private Sage.Business.AOF.Services.AttachmentsService _attachmentsService;
        private bool _wasDirty;

		/// <summary>
		/// Milliseconds before the tooltip first appears.
		/// </summary>
		private const int _toolTipInitialDelay = 500;
		/// <summary>
		/// Number of columns kept for pervasive data, used as the removal threshold in
		/// InitializeAttachmentsDlg and as the cut-off for zero-width columns.
		/// </summary>
		private const int _numColumnsPervasive = 3;

		#endregion
	}
}
