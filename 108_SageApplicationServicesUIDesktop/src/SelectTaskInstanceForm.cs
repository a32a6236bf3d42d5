using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.UI.AppShell;

namespace Sage.ApplicationServices.UI.Desktop
{
	/// <summary>
	/// Lets the user pick one of a task's running instances to bring to the front, or start a new
	/// one when the instance limit allows it. After OK, CreateNewInstance tells which was chosen and
	/// TaskInstance is the instance picked.
	/// </summary>
	public class SelectTaskInstanceForm : Form
	{
		private readonly ITaskInstance[] _instances;
		private readonly ListBox _list = new ListBox();
		private readonly Button _newButton = new Button();
		private readonly Button _okButton = new Button();
		private readonly Button _cancelButton = new Button();
		private bool _createNewInstance;

		public SelectTaskInstanceForm(ITheme theme, bool canInstantiate, ITaskInstance[] instances)
		{
			_instances = instances;
			Text = "Select Task Instance";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new Size(360, 220);

			_list.SetBounds(10, 10, 340, 160);
			foreach (ITaskInstance instance in instances)
			{
				_list.Items.Add(string.IsNullOrEmpty(instance.WindowTitle) ? instance.Task.ShortName : instance.WindowTitle);
			}
			if (_list.Items.Count > 0)
			{
				_list.SelectedIndex = 0;
			}

			_newButton.Text = "&New";
			_newButton.Enabled = canInstantiate;
			_newButton.SetBounds(110, 182, 75, 26);
			_newButton.Click += delegate { _createNewInstance = true; DialogResult = DialogResult.OK; };
			_okButton.Text = "OK";
			_okButton.SetBounds(190, 182, 75, 26);
			_okButton.DialogResult = DialogResult.OK;
			_cancelButton.Text = "Cancel";
			_cancelButton.SetBounds(275, 182, 75, 26);
			_cancelButton.DialogResult = DialogResult.Cancel;
			AcceptButton = _okButton;
			CancelButton = _cancelButton;
			Controls.AddRange(new Control[] { _list, _newButton, _okButton, _cancelButton });
		}

		public bool CreateNewInstance
		{
			get { return _createNewInstance; }
		}

		public ITaskInstance TaskInstance
		{
			get { return _list.SelectedIndex < 0 ? null : _instances[_list.SelectedIndex]; }
		}
	}
}
