using System;
using System.Windows.Forms;
using Sage.AOF;
using Sage.Data.AOF;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Shows validation messages at the controls they concern. The control extender, held in the
	/// working set under ControlExtender, names each control's column; a warning for a column puts
	/// an error mark with the message beside the control in ParentContainer that maps that column.
	/// Unless StickMessages is set the mark goes as soon as the user changes the control.
	/// </summary>
	public class FormValidationManagerAgentSyncfusion : Agent
	{
		private ErrorProvider _errors;
		private AgentControlExtender _extender;

		public string InstanceName { get; set; }

		/// <summary>Working-set key of the AgentControlExtender.</summary>
		public string ControlExtender { get; set; }

		/// <summary>The container whose controls show the messages.</summary>
		public Control ParentContainer { get; set; }

		/// <summary>When true, a message stays until the next warning for its control.</summary>
		public bool StickMessages { get; set; }

		protected override void OnActivate()
		{
			_extender = workingSet.GetValue(ControlExtender) as AgentControlExtender;
			if (_errors == null)
				_errors = new ErrorProvider();
		}

		/// <summary>Shows the exception's message at the control mapped to its column.</summary>
		public void Warning(object sender, RowColumnException exception)
		{
			Control control = FindControl(ParentContainer, exception.ColumnName);
			if (control == null)
				return;
			_errors.SetError(control, exception.Message);
			if (!StickMessages)
				control.TextChanged += ClearOnChange;
		}

		/// <summary>The message shown at a control, or an empty string.</summary>
		public string GetMessage(Control control)
		{
			return _errors == null ? string.Empty : _errors.GetError(control);
		}

		private void ClearOnChange(object sender, EventArgs e)
		{
			Control control = (Control)sender;
			control.TextChanged -= ClearOnChange;
			_errors.SetError(control, string.Empty);
		}

		private Control FindControl(Control parent, string columnName)
		{
			if (parent == null || _extender == null)
				return null;
			foreach (Control control in parent.Controls)
			{
				if (columnName == _extender.GetMappingName(control) || columnName == _extender.GetColumnName(control))
					return control;
				Control inner = FindControl(control, columnName);
				if (inner != null)
					return inner;
			}
			return null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _errors != null)
			{
				_errors.Dispose();
				_errors = null;
			}
			base.Dispose(disposing);
		}
	}
}
