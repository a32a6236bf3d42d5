/*
 * Attaches a value checker, built from a named component, to the configured columns of the agent's
 * table and vetoes edits the checker rejects. Activation needs a TaskSession working set. It
 * resolves the component, stores the checker in each listed column's ExtendedProperties, and only
 * then subscribes to ColumnChanging. The handler reads the checker back from the column. When the
 * checker rejects a value, the handler sends an abort-type RowColumnException to the session and
 * then throws it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using Sage.AOF;
using Sage.Data.AOF;

namespace Sage.Business.AOF
{
    public class ColumnValidateValuesAgent : EntityRulesAgent
    {
        #region Fields and Properties

        private string _componentName;
        [Description("This is the component that implements the IValidValueColumnCheck interface")]
        public string ComponentName
        {
            get { return _componentName; }
            set { _componentName = value; }
        }

        private List<string> _columnNames = new List<string>();
        [Description("This is the collection of columns whose values need to be checked")]
        public Collection<string> ColumnNames
        {
            // The getter wraps the live list rather than copying it, so edits through the returned
            // Collection change which columns are checked. The setter copies.
            get { return new Collection<string>(_columnNames); }
            set { _columnNames = new List<string>(value); }
        }

        #endregion

        protected override void OnActivate()
        {
            if (workingSet is TaskSession)
            {
                SetParameters(this);
                // `as` gives null when the created object is null or does not implement
                // IValidValueColumnCheck, and both cases end in the ArgumentException below.
                IValidValueColumnCheck columnCheck = SageEntityService.CreateComponentFromName(_componentName) as IValidValueColumnCheck;
                // It doesn't make sense to proceed if we don't have the checker object
                if (columnCheck == null)
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.InvalidComponentName, _componentName, typeof(IValidValueColumnCheck).Name));

                foreach (string name in _columnNames)
                {
                    if (dataTable.Columns.Contains(name))
                    {
                        // Save the checker object into this column's extended property
                        dataTable.Columns[name].ExtendedProperties.Add(typeof(IValidValueColumnCheck).Name, columnCheck);
                    }
                    else
                        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.SpecifiedColumnDoesNotExistOnTable, name, dataTable.TableName, GetType().Name));
                }
                // Subscribing comes last, so a missing column leaves no handler attached, though
                // columns earlier in the list already carry the checker.
                dataTable.ColumnChanging += new DataColumnChangeEventHandler(dataTable_ColumnChanging);
            }
            else
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.TaskSessionRequired, GetType().Name));
        }

        private void dataTable_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            if (_columnNames.Contains(e.Column.ColumnName))
            {
                if (e.Column.ExtendedProperties.Contains(typeof(IValidValueColumnCheck).Name))
                {
                    if (!(e.Column.ExtendedProperties[typeof(IValidValueColumnCheck).Name] as IValidValueColumnCheck).ValidValue((TaskSession)workingSet, e.Row, e.Column, e.ProposedValue))
                    {
                        RowColumnException exception = new RowColumnException(e.Row, e.Column.ColumnName, String.Format(CultureInfo.CurrentCulture, Strings.InvalidValueForColumn, e.ProposedValue), DataRowAction.Change, RowColumnException.MessageType.Abort);
                        // Make sure the task is aborted since the data is corrupt
                        ((TaskSession)workingSet).SendValidation(exception);
                        // Throwing from ColumnChanging propagates out of the row's setter before
                        // the value is stored, so the rejected value never reaches the row.
                        throw exception;
                    }
                }
            }
        }
    }

}
