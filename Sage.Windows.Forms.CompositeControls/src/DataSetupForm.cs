using System;
using System.Data;
using System.Windows.Forms;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// A setup dialog: a data list on the left with its tool strip (Add, Copy, Delete and any added buttons) and
	/// the detail of the selected row on the right, saved through the data manager. The detail control is a data
	/// list of the one row it shows: SelectRow shows a row and SelectedRow gives it back with the user's edits.
	/// </summary>
	public class DataSetupForm : Form
	{
		private readonly ToolStrip _listToolStrip = new ToolStrip();
		private readonly Label _detailHeader = new Label();
		private readonly Button _saveButton = new Button();
		private readonly SplitContainer _split = new SplitContainer();
		private IDataList _list;
		private IDataList _detail;
		private IDataManager _dataManager;

		public DataSetupForm()
		{
			_split.Dock = DockStyle.Fill;
			_listToolStrip.Dock = DockStyle.Top;
			_detailHeader.Dock = DockStyle.Top;
			_saveButton.Text = "Save";
			_saveButton.Dock = DockStyle.Bottom;
			_saveButton.Click += delegate { SaveDetail(); };
			_split.Panel2.Controls.Add(_saveButton);
			_split.Panel2.Controls.Add(_detailHeader);
			Controls.Add(_split);
			Width = 800;
			Height = 500;
			StartPosition = FormStartPosition.CenterParent;
			DisplayAddButton = true;
			DisplayCopyButton = true;
			DisplayDeleteButton = true;
		}

		public string WindowTitle
		{
			get { return Text; }
			set { Text = value; }
		}

		public string DetailHeader
		{
			get { return _detailHeader.Text; }
			set { _detailHeader.Text = value; }
		}

		public bool DisplayAddButton { get; set; }

		public string ListHeader { get; set; }

		public string HelpFile { get; set; }

		public string HelpTopicPage { get; set; }

		/// <summary>The width of the list pane.</summary>
		public int DefaultListWidth
		{
			get { return _split.SplitterDistance; }
			set { _split.SplitterDistance = value; }
		}

		public bool DisplayCopyButton { get; set; }

		public bool DisplayDeleteButton { get; set; }

		/// <summary>Joins the list and the detail (both controls) to the data manager; entityName names the rows.</summary>
		public void Initialize(string entityName, IDataList list, IDataList detail, IDataManager dataManager)
		{
			_list = list;
			_detail = detail;
			_dataManager = dataManager;

			if (DisplayAddButton)
				AddButtonToListToolStrip("Add " + entityName, delegate { AddRow(); });
			if (DisplayCopyButton)
				AddButtonToListToolStrip("Copy " + entityName, delegate { CopyRow(); });
			if (DisplayDeleteButton)
				AddButtonToListToolStrip("Delete " + entityName, delegate { DeleteRow(); });

			Control listControl = (Control)list;
			listControl.Dock = DockStyle.Fill;
			_split.Panel1.Controls.Add(listControl);
			_split.Panel1.Controls.Add(_listToolStrip);
			Control detailControl = (Control)detail;
			detailControl.Dock = DockStyle.Fill;
			_split.Panel2.Controls.Add(detailControl);
			detailControl.BringToFront();

			list.SelectionChanged += delegate(object sender, SelectionEventArgs e) { _detail.SelectRow(e.SelectedRow); };
		}

		/// <summary>Joins a details control (IDetails, IEditableDetails) as the detail pane.</summary>
		public void Initialize(string entityName, IDataList list, IDetails details, IDataManager dataManager)
		{
			Initialize(entityName, list, new DetailsDataList(details), dataManager);
		}

		public void AddButtonToListToolStrip(string text, EventHandler onClick)
		{
			ToolStripButton button = new ToolStripButton(text);
			button.Click += onClick;
			_listToolStrip.Items.Add(button);
		}

		private void AddRow()
		{
			INewRow newRow = _dataManager as INewRow;
			string reason;
			if (newRow == null)
				return;
			if (!newRow.CanAddNewRow(out reason))
			{
				MessageBox.Show(this, reason, Text);
				return;
			}
			newRow.AddNewRow();
			// A list over the manager's own rows is handed the added row to select and fill in (073's tree marks it
			// unsaved); a list over a copy takes the new projection.
			DataRow added = _dataManager.LastDataChange == null ? null : _dataManager.LastDataChange.RowChanged;
			if (_list is IEditableList && added != null && added.Table == _dataManager.ListDataView.Table)
				((IEditableList)_list).AddAndSelectRow(added);
			else
				RefreshList();
		}

		private void CopyRow()
		{
			DataRow selected = _list.SelectedRow;
			IEditableList editable = _list as IEditableList;
			ICopyRow copyRow = _dataManager as ICopyRow;
			string reason;
			if (selected != null && copyRow != null)
			{
				if (!copyRow.CanCopyRow(selected, out reason))
					MessageBox.Show(this, reason, Text);
				else
				{
					copyRow.CopyRow(selected);
					RefreshList();
				}
				return;
			}
			if (selected == null || editable == null)
				return;
			DataRow copy = selected.Table.NewRow();
			copy.ItemArray = selected.ItemArray;
			editable.AddAndSelectRow(copy);
		}

		private void DeleteRow()
		{
			IDeleteRow deleteRow = _dataManager as IDeleteRow;
			DataRow selected = _list.SelectedRow;
			string reason;
			if (deleteRow == null || selected == null)
				return;
			if (!deleteRow.CanDeleteRow(selected, out reason))
			{
				MessageBox.Show(this, reason, Text);
				return;
			}
			deleteRow.DeleteRow(selected);
			RefreshList();
		}

		private void SaveDetail()
		{
			ISave save = _dataManager as ISave;
			DataRow row = _detail.SelectedRow;
			if (save == null || row == null)
				return;
			save.SaveChanges(row);
			RefreshList();
		}

		private void RefreshList()
		{
			IEditableList editable = _list as IEditableList;
			if (editable != null)
				editable.RefreshList(_dataManager.ListDataView, _dataManager.LastDataChange);
		}
	}
}
