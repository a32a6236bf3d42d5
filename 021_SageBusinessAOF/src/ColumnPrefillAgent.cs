using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Collections.ObjectModel;
using System.Globalization;
using Sage.AOF;
using Sage.AOF.ClientMarkets;



namespace Sage.Business.AOF
{
	/// <summary>
	/// Fills dependent columns through an IPrefillColumns component whenever one of the trigger
	/// columns changes on the agent's data table.
	/// </summary>
	public class ColumnPrefillAgent : EntityRulesAgent
	{

		#region Data Members
		private List<string> _columnNames = new List<string>();
		private string _componentName;
		/// <summary>
		/// Set while the prefill component runs, so that column changes it makes itself do not
		/// start a nested prefill.
		/// </summary>
		private bool _prefilling = false;
		private IPrefillColumns _prefillService;
		#endregion


		#region Public Properties
		/// <summary>
		/// This is the name of the component (as listed in the metadata table 'Components') that implements the IPrefillColumns interface
		/// </summary>
		[Description("This is the name of the component (as listed in the metadata table 'Components') that implements the IPrefillColumns interface")]
		public string ComponentName
		{
			get { return _componentName; }
			set { _componentName = value; }
		}

		/// <summary>
		/// This is the set of columns that when changED will trigger the call to the prefill method
		/// </summary>
		[Description("This is the set of columns that when changED will trigger the call to the prefill method")]
		public Collection<string> TriggerColumns
		{
			// Returns a copy, so adding to the returned collection does not change the trigger
			// list; assign the property instead.
			get { return new Collection<string>(_columnNames); }
			set { _columnNames = new List<string>(value); }
		}
		#endregion


		#region Agent Members
		protected override void OnActivate()
		{
			if ((this.workingSet as TaskSession) != null)
			{
				// Parameters must be applied before the component name and trigger columns below
				// are read.
				this.SetParameters(this);

				_prefillService = 
					SageEntityService.CreateComponentFromName(_componentName) as IPrefillColumns;

				if (_prefillService == null)
					throw new ArgumentException(string.Format(
						CultureInfo.CurrentCulture, Strings.InvalidComponentName
						, _componentName, typeof(IPrefillColumns).Name));

				// Every trigger column must exist on the table, otherwise activation fails before
				// any handler is attached.
				foreach(string name in _columnNames)
				{
					if (!dataTable.Columns.Contains(name))
						throw new ArgumentException(string.Format(CultureInfo.CurrentCulture
							, Strings.SpecifiedColumnDoesNotExistOnTable
							, name, dataTable.TableName, GetType().Name));
				}

				dataTable.ColumnChanged += dataTable_ColumnChanged;
			}
			else
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.TaskSessionRequired,
					GetType().Name));
		}
		#endregion

		#region Event Handlers
		private void dataTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			if (_prefilling)
				return;

			// The column name match is case-sensitive because List.Contains uses ordinal string
			// equality.
			if (_columnNames.Contains(e.Column.ColumnName))
			{
				_prefilling = true;
				// The flag below is reset even if Prefill throws, so later changes on this
				// table still prefill.
				try
				{
					_prefillService.Prefill(this.workingSet as TaskSession, e.Row, e.Column);
				}
				finally
				{
					_prefilling = false;
				}
			}
		}
		#endregion
	}
}
