/*
 * Routes edits of the agent's table to a validation component resolved by name. Listed columns are
 * validated as their values change, and rows are validated whenever they change. Activation needs
 * a TaskSession working set and checks that every listed column exists. Only then does it
 * subscribe both handlers, which share the service held in _validateService.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Sage.AOF;
using System.Data;
using Sage.Data.AOF;
using System.Globalization;

namespace Sage.Business.AOF
{
	public class ValidationAgent : EntityRulesAgent
	{
		#region Fields and Properties

		private string _componentName;
		[Description("This is the component that implements the IValidateColumn interface (as named in the 'Components' table)")]
		public string ComponentName
		{
			get { return _componentName; }
			set { _componentName = value; }
		}
		
		[Description("Specify true if you want to validate the enture row or false if you just want to validate the columns.")]
		public bool ValidateRow
		{
			get { return _validateRow; }
			set { _validateRow = value; }
		}

		private List<string> _columnNames = new List<string>();
		[Description("This is the collection of columns that need to be validated")]
		public Collection<string> ColumnNames
		{
			// The getter wraps the live list, so edits through it change which columns are
			// validated. The setter copies.
			get { return new Collection<string>( _columnNames); }
			set { _columnNames = new List<string>(value); }
		}

		private bool _validateRow;
		private IValidate _validateService;

		#endregion

		protected override void OnActivate()
		{
			if (workingSet is TaskSession)
			{
				SetParameters(this);
				_validateService = SageEntityService.CreateComponentFromName(_componentName) as IValidate;
				if (_validateService == null)
					throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,Strings.InvalidComponentName, _componentName, typeof(IValidate).Name));
				
				foreach (string name in _columnNames)
				{
					if (!dataTable.Columns.Contains(name))
						throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,Strings.SpecifiedColumnDoesNotExistOnTable, name, dataTable.TableName, GetType().Name));
				}
				dataTable.ColumnChanging += new DataColumnChangeEventHandler(dataTable_ColumnChanging);
				dataTable.RowChanging += new DataRowChangeEventHandler(dataTable_RowChanging);
			}
			else
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,Strings.TaskSessionRequired, GetType().Name));
		}

		/// <summary>
		/// Runs for every row change of the table, with no column filter. An exception from the
		/// service propagates out of the change and cancels it.
		/// </summary>
		private void dataTable_RowChanging(object sender, DataRowChangeEventArgs e)
		{
			_validateService.ValidateRow((TaskSession)workingSet, e.Row);
		}

		private void dataTable_ColumnChanging(object sender, DataColumnChangeEventArgs e)
		{
			// Columns not listed pass through unchecked. The service sees the proposed value
			// before it is stored, and an exception it throws keeps the value out of the row.
			if (_columnNames.Contains(e.Column.ColumnName))
				_validateService.ValidateColumn((TaskSession)workingSet, e.Row, e.Column, e.ProposedValue);
		}
	}
}
