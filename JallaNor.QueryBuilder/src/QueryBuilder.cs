using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Sage.AOF;
using Sage.Business.AOF;
using Sage.Windows.Forms.AOF;

namespace JallaNor.QueryBuilder
{
	/// <summary>
	/// Runs the query of an entity's operation set through the session's entity service and keeps
	/// the rows that match its criteria: named saved filters, or single column tests such as a
	/// drill-down's. Each run raises EntityRefreshed with the entity and a view of the matching rows.
	/// </summary>
	public class QueryBuilder : Component
	{
		private readonly string _service;
		private readonly string _entity;
		private readonly string _operationSet;
		private readonly string _dataConnectionType;
		private readonly Dictionary<string, string> _criteria = new Dictionary<string, string>();

		public QueryBuilder(string service, string entity, string operationSet, string metaDataConnectionType, string dataConnectionType)
		{
			_service = service;
			_entity = entity;
			_operationSet = operationSet;
			MetaDataConnectionType = metaDataConnectionType;
			_dataConnectionType = dataConnectionType;
			MaxRows = int.MaxValue;
		}

		public event EventHandler<EntityRefreshEventArgs> EntityRefreshed;

		public event EventHandler<SearchableColumnsEventArgs> ProvideSearchableColumns;

		/// <summary>At most this many rows are shown.</summary>
		public int MaxRows { get; set; }

		public string MetaDataConnectionType { get; set; }

		/// <summary>Text that a row must hold in one of the searchable columns (ProvideSearchableColumns); empty for none.</summary>
		public string SearchText { get; set; }

		/// <summary>The task's working set, whose session the query runs in.</summary>
		public TaskSession TaskSessionReference { get; set; }

		/// <summary>Adds (or replaces) the criteria of a saved filter under <paramref name="name"/>.</summary>
		public void AddCriteria(string name, FilterReferenceDataSet.FilterRow filter)
		{
			ReplaceCriteria(name, filter);
		}

		/// <summary>Adds under <paramref name="name"/> one test of a column against a value, with the tests already there.</summary>
		public void AddCriteria(string name, string filterReferenceName, string column, FilterReferenceDataSet.ComparisonOperator comparison, object value)
		{
			string literal = value is string
				? FilterReferenceDataSet.FilterCriteriaTermRow.Literal(value, FilterReferenceDataSet.FilterableColumnDatatype.AlphanumericChars)
				: Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
			string test = "[" + column + "] " + (comparison == FilterReferenceDataSet.ComparisonOperator.IsNot ? "<>" : "=") + " " + literal;
			string criteria;
			_criteria[name] = _criteria.TryGetValue(name, out criteria) ? criteria + " AND " + test : test;
		}

		public void ReplaceCriteria(string name, FilterReferenceDataSet.FilterRow filter)
		{
			string rowFilter = "";
			foreach (FilterReferenceDataSet.FilterCriteriaTermRow term in filter.GetFilterCriteriaTermRows())
			{
				if (rowFilter.Length > 0)
					rowFilter += term.LogicalOperator == FilterReferenceDataSet.LogicalOperator.Or ? " OR " : " AND ";
				rowFilter += term.ToRowFilter();
			}
			if (rowFilter.Length == 0)
				_criteria.Remove(name);
			else
				_criteria[name] = "(" + rowFilter + ")";
		}

		public void RemoveCriteria(string name)
		{
			_criteria.Remove(name);
		}

		/// <summary>Reads the entity and raises EntityRefreshed with the rows that meet every criterion.</summary>
		public void ExecuteQuery()
		{
			WorkingSet workingSet = TaskSessionReference ?? new WorkingSet();
			IEntityService service = EntityServiceFactory.Create(workingSet.GetValue(Sage.AOF.Constants.Session) as ISession);
			DataSet entity = service.GetEntity(_entity, _operationSet, new Hashtable(), workingSet, false, false, false, false, _dataConnectionType);
			DataTable table = entity.Tables[0];
			while (table.Rows.Count > MaxRows)
				table.Rows.RemoveAt(table.Rows.Count - 1);
			table.AcceptChanges();
			List<string> criteria = new List<string>(_criteria.Values);
			if (!string.IsNullOrEmpty(SearchText) && ProvideSearchableColumns != null)
			{
				SearchableColumnsEventArgs searchable = new SearchableColumnsEventArgs();
				ProvideSearchableColumns(this, searchable);
				List<string> tests = new List<string>();
				foreach (string column in searchable.Columns)
				{
					if (table.Columns.Contains(column))
						tests.Add("CONVERT([" + column + "], 'System.String') LIKE '*" + SearchText.Replace("'", "''").Replace("*", "[*]").Replace("%", "[%]") + "*'");
				}
				if (tests.Count > 0)
					criteria.Add("(" + string.Join(" OR ", tests) + ")");
			}
			DataView view = new DataView(table, string.Join(" AND ", criteria), null, DataViewRowState.CurrentRows);
			if (EntityRefreshed != null)
				EntityRefreshed(this, new EntityRefreshEventArgs(entity, new SortableDataView(view)));
		}
	}
}
