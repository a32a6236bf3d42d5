/*
 * Blocks edits to chosen columns of the agent's table by asking a check component, created by name
 * at activation, whether the column or the edited row is read-only. Activation needs a
 * TaskSession, resolves the component, checks that every listed column exists, stores the
 * component on each listed column and subscribes to ColumnChanging. Each later change to a listed
 * column asks the stored component, and a read-only answer sends a critical validation to the
 * session and then throws.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Collections.ObjectModel;
using System.Globalization;
using Sage.AOF;
using Sage.AOF.ClientMarkets;
using Sage.Data.AOF;

namespace Sage.Business.AOF
{
	public class ColumnReadOnlyAgent : EntityRulesAgent
	{
		#region Data Members
		private List<string> _columnNames = new List<string>();
		private string _componentName;
		#endregion

		#region Public Properties
		/// <summary>
		/// This is the component that implements the IReadOnlyColumnCheck interface (as named in the 'Components' table)
		/// </summary>
		[Description("This is the component that implements the IReadOnlyColumnCheck interface (as named in the 'Components' table)")]
		public string ComponentName
		{
			get { return _componentName; }
			set { _componentName = value; }
		}

		/// <summary>
		/// This is the collection of columns that need to be checked for read-only
		/// </summary>
		[Description("This is the collection of columns that need to be checked for read-only")]
		public Collection<string> ColumnNames
		{
			get { return new Collection<string>(_columnNames); }
			set { _columnNames = new List<string>(value); }
		}
		#endregion

		#region Agent Members
		protected override void OnActivate()
		{
			if ((this.workingSet as TaskSession) != null)
			{
				this.SetParameters(this);
				IReadOnlyColumnCheck checkComp =
					SageEntityService.CreateComponentFromName(_componentName) as IReadOnlyColumnCheck;

				if (checkComp == null)
					throw new ArgumentException(string.Format(
						CultureInfo.CurrentCulture, Strings.InvalidComponentName
						, _componentName, typeof(IReadOnlyColumnCheck).Name));

				// Extended properties are added with Add, so a column listed twice, or one that
				// already carries an entry under this key, makes activation throw.
				foreach(string name in _columnNames)
				{
					if (dataTable.Columns.Contains(name))
						dataTable.Columns[name].ExtendedProperties.Add(typeof(IReadOnlyColumnCheck).Name
							, checkComp);
					else
						throw new ArgumentException(string.Format(CultureInfo.CurrentCulture
							, Strings.SpecifiedColumnDoesNotExistOnTable
							, name, dataTable.TableName, GetType().Name));
				}

				// ColumnChanging is raised before the new value is stored, so the check can still
				// refuse it.
				dataTable.ColumnChanging += dataTable_ColumnChanging;
			}
			else
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.TaskSessionRequired,
					GetType().Name));
		}
		#endregion

		#region Event Handlers
		private void dataTable_ColumnChanging(object sender, DataColumnChangeEventArgs e)
		{
			// Both the name list and the stored component are required, so a column that carries
			// this extended property but is not listed here is left alone.
			if (_columnNames.Contains(e.Column.ColumnName)
				&& e.Column.ExtendedProperties.Contains(typeof(IReadOnlyColumnCheck).Name))
			{
				IReadOnlyColumnCheck checkComp =
					e.Column.ExtendedProperties[typeof(IReadOnlyColumnCheck).Name]
					as IReadOnlyColumnCheck;

				// The column-wide check runs first, and the row check is skipped when it already
				// answers read-only.
				if (checkComp.IsColumnReadOnly(this.workingSet as TaskSession, e.Column) ||
					checkComp.IsReadOnly(this.workingSet as TaskSession, e.Row, e.Column))
				{
					RowColumnException columnException = new RowColumnException(e.Row
						, e.Column.ColumnName
						, string.Format(CultureInfo.CurrentCulture
						, Strings.ColumnIsReadOnly, new object[] { })
						, DataRowAction.Change, RowColumnException.MessageType.Critical);

					(this.workingSet as TaskSession).SendValidation(columnException);

					// Throwing out of ColumnChanging makes the value assignment fail, so the row
					// keeps its old value.
					throw columnException;
				}
			}
		}
		#endregion
	}
}
