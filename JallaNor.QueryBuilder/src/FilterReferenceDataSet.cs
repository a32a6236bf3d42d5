/*
 * Holds the saved filter definitions of one filter reference in five related DataTables, loads
 * them from the database, writes back what changed, and turns one criteria term into a DataView
 * row filter. SelectByFilterReferenceName fills the tables in TableOrder, then adds the relations
 * that the row classes navigate by name, then accepts all rows so that only later edits count as
 * changes. CommitToDatabase sends deletes children first and then updates and inserts parents
 * first, each through a stored procedure whose call string is read from an attribute in a
 * separately loaded assembly. The connection comes from a property, named by the caller, of the
 * session object kept in a WorkingSet. The row classes create keys as new GUIDs, and their child
 * and parent lookups work only after the relations exist.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Sage.AOF;
using Sage.Configuration;
using Sage.Data.AOF;
using Sage.Data.ELNETIA;
using Sage.Data.MetaData;
using Sage.Formatting;

namespace JallaNor.QueryBuilder
{
	/// <summary>
	/// The saved filters of one filter reference: the reference, its filters, the columns they may
	/// test, the criteria terms of each filter and the terms' values. It is read and written through
	/// the filter stored procedures (Sage.MINOVIO.FilterStoredProcedures) on the session's
	/// connection that the connection type names (a property of the session, such as CoreConnection).
	/// </summary>
	public class FilterReferenceDataSet : DataSet
	{
		/// <summary>
		/// Resolved through PathRegistrar.ResolveUrl in Call before the assembly is loaded.
		/// </summary>
		private const string Procedures = "tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll";
		/// <summary>
		/// Parents come before their children, so loading, updating and inserting walk it forward,
		/// and deleting walks it in reverse.
		/// </summary>
		private static readonly string[] TableOrder = { "FilterReference", "FilterableColumn", "Filter", "FilterCriteriaTerm", "FilterCriteriaTermValue" };

		#region Enums

		/// <summary>
		/// Stored as an int in the Filter table's FilterSourceId column.
		/// </summary>
		public enum FilterSource
		{
			[Description("Sage delivered")] SageDelivered = 0,
			[Description("Developer")] Developer = 1,
			[Description("User")] User = 2
		}

		/// <summary>
		/// Stored in LogicalOperatorId; AddFilterCriteriaTerm gives First to a filter's first term
		/// and And to each later one.
		/// </summary>
		public enum LogicalOperator
		{
			[Description("")] First = 0,
			[Description("And")] And = 1,
			[Description("Or")] Or = 2
		}

		/// <summary>
		/// Equal is another name for Is, so both are 0; ToRowFilter handles 0 in its default
		/// branch, which yields "=".
		/// </summary>
		public enum ComparisonOperator
		{
			[Description("Is")] Is = 0,
			Equal = Is,
			[Description("Is not")] IsNot = 1,
			[Description("Is between")] IsBetween = 2,
			[Description("Starts with")] StartsWith = 3,
			[Description("Contains")] Contains = 4,
			[Description("Is today")] IsToday = 5,
			[Description("Is within")] IsWithin = 6
		}

		/// <summary>
		/// Members take the implicit values 0 to 8; DatatypeEnum maps the Datatype column's text to
		/// them through either the member name or the Description.
		/// </summary>
		public enum FilterableColumnDatatype
		{
			[Description("Alphanumeric")] AlphanumericChars,
			[Description("Integer")] Integer,
			[Description("Decimal")] DecimalNumber,
			[Description("Money")] MonetaryAmount,
			[Description("Date")] Date,
			[Description("DateTime")] DateTime,
			[Description("Boolean")] Boolean,
			[Description("ListProvider")] ListProvider,
			[Description("CustomList")] CustomList
		}

		public enum BooleanValue
		{
			[Description("True")] True,
			[Description("False")] False
		}

		/// <summary>
		/// IsWithin parses a term's first value by these member names.
		/// </summary>
		public enum CalendarPeriod
		{
			[Description("This week")] ThisWeek,
			[Description("This month")] ThisMonth,
			[Description("This year")] ThisYear
		}

		#endregion

		/// <summary>
		/// A column suffix of ":b" or ":i" sets the column type, and the first column listed
		/// becomes the primary key; the relations are not added here but by Relate.
		/// </summary>
		public FilterReferenceDataSet()
		{
			DataSetName = "FilterReferenceDataSet";
			Tables.Add(new TypedTable<FilterReferenceRow>("FilterReference", "FilterReferenceId", "Name", "Description", "EntityDescription", "AllowUnfiltered:b", "InitialSelection", "PersistSelection:b"));
			Tables.Add(new TypedTable<FilterableColumnRow>("FilterableColumn", "FilterableColumnId", "FilterReferenceId", "ColumnName", "StoredProcedureTableName", "StoredProcedureColumnName", "DataSourceTableName", "DataSourceColumnName", "Datatype", "AvailabilityComponent", "DisplayName"));
			Tables.Add(new TypedTable<FilterRow>("Filter", "FilterId", "FilterReferenceId", "DisplayName", "FilterSourceId:i"));
			Tables.Add(new TypedTable<FilterCriteriaTermRow>("FilterCriteriaTerm", "FilterCriteriaTermId", "FilterId", "DisplayOrder:i", "FilterableColumnId", "LogicalOperatorId:i", "ComparisonOperatorId:i", "FilterReferenceName"));
			Tables.Add(new TypedTable<FilterCriteriaTermValueRow>("FilterCriteriaTermValue", "FilterCriteriaTermValueId", "FilterCriteriaTermId", "Value", "FilterReferenceName"));
		}

		/// <summary>
		/// Each typed accessor casts the table of that name, which the constructor always creates.
		/// </summary>
		public TypedTable<FilterReferenceRow> FilterReference
		{
			get { return (TypedTable<FilterReferenceRow>)Tables["FilterReference"]; }
		}

		public TypedTable<FilterRow> Filter
		{
			get { return (TypedTable<FilterRow>)Tables["Filter"]; }
		}

		public TypedTable<FilterableColumnRow> FilterableColumn
		{
			get { return (TypedTable<FilterableColumnRow>)Tables["FilterableColumn"]; }
		}

		public TypedTable<FilterCriteriaTermRow> FilterCriteriaTerm
		{
			get { return (TypedTable<FilterCriteriaTermRow>)Tables["FilterCriteriaTerm"]; }
		}

		public TypedTable<FilterCriteriaTermValueRow> FilterCriteriaTermValue
		{
			get { return (TypedTable<FilterCriteriaTermValueRow>)Tables["FilterCriteriaTermValue"]; }
		}

		/// <summary>Gives the metadata of the filterable columns' data sources.</summary>
		public IMetaDataLoader MetaDataLoader { get; set; }

		/// <summary>Formats the filter definitions' values for display.</summary>
		public IStringFormatter StringFormatter { get; set; }

		#region Reading and writing

		/// <summary>The filter reference of that name with its filters, read from the database.</summary>
		public static FilterReferenceDataSet SelectByFilterReferenceName(string name, string connectionType)
		{
			FilterReferenceDataSet dataSet = new FilterReferenceDataSet();
			DataAccessor accessor = new DataAccessor(Connection(connectionType));
			WorkingSet parameters = new WorkingSet();
			parameters.SetValue("@Name", name);
			// The reference table comes from "FilterReference__SelectByName" and each other table
			// from, for example, "Filter__SelectByFilterReferenceName"; every call gets the same
			// @Name parameter.
			foreach (string table in TableOrder)
			{
				DataTable target = dataSet.Tables[table];
				// Values are taken by column name, and a column that the result lacks gets DBNull;
				// because of the primary key, a row whose key is already loaded is overwritten,
				// and true marks it unchanged.
				foreach (DataRow row in accessor.GetDataTable(Call(table + "__Select" + (table == "FilterReference" ? "ByName" : "ByFilterReferenceName")), parameters).Rows)
					target.LoadDataRow(target.Columns.Cast<DataColumn>().Select(c => row.Table.Columns.Contains(c.ColumnName) ? row[c.ColumnName] : DBNull.Value).ToArray(), true);
			}
			// The relations are added after all rows are in, so a child row whose key has no
			// parent row makes adding its relation throw.
			dataSet.Relate();
			// Clears any pending changes so that CommitToDatabase later sends only the caller's
			// edits.
			dataSet.AcceptChanges();
			return dataSet;
		}

		/// <summary>
		/// Writes the changes of the data set: deleted rows children first, then changed and new
		/// rows parents first, each through its table's stored procedure.
		/// </summary>
		public static void CommitToDatabase(FilterReferenceDataSet dataSet, string connectionType)
		{
			DataAccessor accessor = new DataAccessor(Connection(connectionType));
			// Deleted rows have no current version, so their original values fill both parameter
			// sets.
			foreach (string table in TableOrder.Reverse())
			{
				foreach (DataRow row in dataSet.Tables[table].Select(null, null, DataViewRowState.Deleted))
					accessor.ExecuteNonQueryCommand(null, Call(table + "_DELETE"), Parameters(row, DataRowVersion.Original, DataRowVersion.Original));
			}
			foreach (string table in TableOrder)
			{
				// An update gets the new values as "@Column" and the loaded values as
				// "@Original_Column".
				foreach (DataRow row in dataSet.Tables[table].Select(null, null, DataViewRowState.ModifiedCurrent))
					accessor.ExecuteNonQueryCommand(null, Call(table + "_UPDATE"), Parameters(row, DataRowVersion.Current, DataRowVersion.Original));
				// Added rows have no original version, so their current values fill both parameter
				// sets.
				foreach (DataRow row in dataSet.Tables[table].Select(null, null, DataViewRowState.Added))
					accessor.ExecuteNonQueryCommand(null, Call(table + "_INSERT"), Parameters(row, DataRowVersion.Current, DataRowVersion.Current));
			}
			// If any call throws, this line is not reached and every change stays pending in the
			// data set.
			dataSet.AcceptChanges();
		}

		/// <summary>
		/// The relation names are parent plus child, for example "FilterReference" + "Filter" gives
		/// "FilterReferenceFilter", and the row classes use these exact names in GetChildRows and
		/// GetParentRow.
		/// </summary>
		private void Relate()
		{
			Relation("FilterReference", "FilterReferenceId", "Filter");
			Relation("FilterReference", "FilterReferenceId", "FilterableColumn");
			Relation("Filter", "FilterId", "FilterCriteriaTerm");
			Relation("FilterCriteriaTerm", "FilterCriteriaTermId", "FilterCriteriaTermValue");
		}

		/// <summary>
		/// The key column has the same name in the parent and the child table.
		/// </summary>
		private void Relation(string parent, string key, string child)
		{
			Relations.Add(parent + child, Tables[parent].Columns[key], Tables[child].Columns[key]);
		}

		private static IConnectionInfo Connection(string connectionType)
		{
			// When the session is missing, lacks a property of that name (for example
			// CoreConnection), or that property is not an IConnectionInfo, an ArgumentException is
			// thrown.
			object session = new WorkingSet().GetValue(Constants.Session);
			PropertyInfo property = session == null ? null : session.GetType().GetProperty(connectionType);
			IConnectionInfo connection = property == null ? null : property.GetValue(session, null) as IConnectionInfo;
			if (connection == null)
				throw new ArgumentException(string.Format("The session has no {0}.", connectionType), "connectionType");
			return connection;
		}

		/// <summary>The call string of the filter stored procedure of that name.</summary>
		private static string Call(string procedure)
		{
			// The procedure name must match a method of the stored-procedure type; a name with no
			// such method gives null here and fails on the next line.
			MethodInfo method = Assembly.LoadFrom(PathRegistrar.ResolveUrl(Procedures)).GetType("Sage.MINOVIO.Filter.StoredProcedures").GetMethod(procedure);
			// Only the first StoredProcedureCallAttribute of the method is read.
			return ((StoredProcedureCallAttribute)method.GetCustomAttributes(typeof(StoredProcedureCallAttribute), false)[0]).CallString;
		}

		/// <summary>The row's values as "@Column" and, for the original values, "@Original_Column".</summary>
		private static WorkingSet Parameters(DataRow row, DataRowVersion current, DataRowVersion original)
		{
			// Every column is sent, so a FilterId column gives "@FilterId" and
			// "@Original_FilterId", each read from the version the caller chose.
			WorkingSet parameters = new WorkingSet();
			foreach (DataColumn column in row.Table.Columns)
			{
				parameters.SetValue("@" + column.ColumnName, row[column, current]);
				parameters.SetValue("@Original_" + column.ColumnName, row[column, original]);
			}
			return parameters;
		}

		#endregion

		#region Tables and rows

		/// <summary>A table whose rows are <typeparamref name="TRow"/>; columns are "Name" (text) or "Name:b|i" (bool, int).</summary>
		public class TypedTable<TRow> : DataTable where TRow : DataRow
		{
			/// <summary>
			/// Used by CreateInstance when the table is cloned or copied.
			/// </summary>
			public TypedTable()
			{
			}

			public TypedTable(string name, params string[] columns)
				: base(name)
			{
				foreach (string column in columns)
				{
					// For example "AllowUnfiltered:b" becomes a bool column and "FilterSourceId:i"
					// an int column; any suffix other than "b" gives int, and no suffix gives
					// string.
					string[] parts = column.Split(':');
					Columns.Add(parts[0], parts.Length == 1 ? typeof(string) : parts[1] == "b" ? typeof(bool) : typeof(int));
				}
				PrimaryKey = new[] { Columns[0] };
			}

			public TRow this[int index]
			{
				get { return (TRow)Rows[index]; }
			}

			protected override DataTable CreateInstance()
			{
				return new TypedTable<TRow>();
			}

			protected override Type GetRowType()
			{
				return typeof(TRow);
			}

			/// <summary>
			/// The row classes' constructors are internal, so the non-public binding flag is needed
			/// to reach them.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return (TRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { builder }, null);
			}
		}

		public class FilterReferenceRow : DataRow
		{
			internal FilterReferenceRow(DataRowBuilder builder) : base(builder) { }

			public string FilterReferenceId { get { return (string)this["FilterReferenceId"]; } }
			public string Name { get { return (string)this["Name"]; } }
			public string EntityDescription { get { return this["EntityDescription"] as string ?? ""; } }
			/// <summary>
			/// A null value reads as false.
			/// </summary>
			public bool AllowUnfiltered { get { return !IsNull("AllowUnfiltered") && (bool)this["AllowUnfiltered"]; } }
			public string InitialSelection { get { return this["InitialSelection"] as string; } }
			public bool PersistSelection { get { return !IsNull("PersistSelection") && (bool)this["PersistSelection"]; } }

			private FilterReferenceDataSet DataSet
			{
				get { return (FilterReferenceDataSet)Table.DataSet; }
			}

			public FilterRow[] GetFilterRows()
			{
				return GetChildRows("FilterReferenceFilter").Cast<FilterRow>().ToArray();
			}

			public FilterableColumnRow[] GetFilterableColumnRows()
			{
				return GetChildRows("FilterReferenceFilterableColumn").Cast<FilterableColumnRow>().ToArray();
			}

			/// <summary>The filter of that display name; null when there is none.</summary>
			public FilterRow GetFilterRow(string displayName)
			{
				// The first filter whose name matches, ignoring case under the current culture.
				return GetFilterRows().FirstOrDefault(f => string.Equals(f.DisplayName, displayName, StringComparison.CurrentCultureIgnoreCase));
			}

			public FilterRow GetFilterRowByID(string filterId)
			{
				return GetFilterRows().FirstOrDefault(f => f.FilterId == filterId);
			}

			public FilterableColumnRow GetFilterableColumnByID(string filterableColumnId)
			{
				return GetFilterableColumnRows().FirstOrDefault(c => c.FilterableColumnId == filterableColumnId);
			}

			/// <summary>A new user filter with no criteria.</summary>
			public FilterRow AddFilterRow()
			{
				// The filter gets a new GUID as its key, an empty name and the User source.
				FilterRow filter = (FilterRow)DataSet.Filter.NewRow();
				filter["FilterId"] = Guid.NewGuid().ToString();
				filter["FilterReferenceId"] = FilterReferenceId;
				filter["DisplayName"] = "";
				filter.FilterSource = FilterSource.User;
				// The row must be in the table before terms can be added to it, because the term
				// and value lookups go through its child rows.
				DataSet.Filter.Rows.Add(filter);
				return filter;
			}

			/// <summary>A user filter named "Copy of ..." with the criteria and values of <paramref name="source"/>.</summary>
			public FilterRow CopyFilterRow(FilterRow source)
			{
				// AddFilterRow has already added the filter, so the copy is a User filter with a
				// new id.
				FilterRow copy = AddFilterRow();
				copy["DisplayName"] = "Copy of " + source.DisplayName;
				foreach (FilterCriteriaTermRow term in source.GetFilterCriteriaTermRows())
				{
					FilterCriteriaTermRow termCopy = (FilterCriteriaTermRow)DataSet.FilterCriteriaTerm.NewRow();
					// ItemArray also copies the source's term id and FilterId; both are replaced
					// before the row is added, so the copy gets its own key and its own parent.
					termCopy.ItemArray = term.ItemArray;
					termCopy["FilterCriteriaTermId"] = Guid.NewGuid().ToString();
					termCopy["FilterId"] = copy.FilterId;
					DataSet.FilterCriteriaTerm.Rows.Add(termCopy);
					// Each value is added with a new id under the copied term, in the order the
					// source's Values returns.
					foreach (string value in term.Values)
						termCopy.AddValue(value);
				}
				return copy;
			}
		}

		public class FilterRow : DataRow
		{
			internal FilterRow(DataRowBuilder builder) : base(builder) { }

			public string FilterId { get { return (string)this["FilterId"]; } }

			public string DisplayName
			{
				get { return this["DisplayName"] as string ?? ""; }
				set { this["DisplayName"] = value; }
			}

			public FilterSource FilterSource
			{
				// A null source reads as User.
				get { return IsNull("FilterSourceId") ? FilterSource.User : (FilterSource)(int)this["FilterSourceId"]; }
				set { this["FilterSourceId"] = (int)value; }
			}

			public FilterReferenceRow FilterReferenceRow
			{
				get { return (FilterReferenceRow)GetParentRow("FilterReferenceFilter"); }
			}

			/// <summary>The criteria terms in display order.</summary>
			public FilterCriteriaTermRow[] GetFilterCriteriaTermRows()
			{
				// OrderBy is stable, so terms with equal DisplayOrder keep their order among the
				// child rows.
				return GetChildRows("FilterFilterCriteriaTerm").Cast<FilterCriteriaTermRow>().OrderBy(t => t.DisplayOrder).ToArray();
			}

			/// <summary>Whether every column the filter tests is available here.</summary>
			public bool AllFieldsAreAvailable
			{
				// A term whose column id matches no filterable column counts as available.
				get { return GetFilterCriteriaTermRows().All(t => t.FilterableColumnRow == null || t.FilterableColumnRow.IsAvailable); }
			}

			/// <summary>
			/// A new last term on the first filterable column: "Is", joined by "And" unless it is the
			/// first; with <paramref name="withValue"/> it gets an empty value.
			/// </summary>
			public FilterCriteriaTermRow AddFilterCriteriaTerm(bool withValue)
			{
				FilterReferenceDataSet dataSet = (FilterReferenceDataSet)Table.DataSet;
				FilterCriteriaTermRow[] terms = GetFilterCriteriaTermRows();
				FilterCriteriaTermRow term = (FilterCriteriaTermRow)dataSet.FilterCriteriaTerm.NewRow();
				term["FilterCriteriaTermId"] = Guid.NewGuid().ToString();
				term["FilterId"] = FilterId;
				// The new term goes after the last one; with orders 0, 1 and 4 it gets 5.
				term["DisplayOrder"] = terms.Length == 0 ? 0 : terms[terms.Length - 1].DisplayOrder + 1;
				// The id of the first filterable column, or null when the reference has none.
				term["FilterableColumnId"] = FilterReferenceRow.GetFilterableColumnRows().Select(c => c.FilterableColumnId).FirstOrDefault();
				term.LogicalOperator = terms.Length == 0 ? LogicalOperator.First : LogicalOperator.And;
				term.ComparisonOperatorId = (int)ComparisonOperator.Is;
				// The reference name is copied to the term, and AddValue copies it on to each
				// value row.
				term["FilterReferenceName"] = FilterReferenceRow.Name;
				dataSet.FilterCriteriaTerm.Rows.Add(term);
				if (withValue)
					term.AddValue("");
				return term;
			}
		}

		public class FilterableColumnRow : DataRow
		{
			internal FilterableColumnRow(DataRowBuilder builder) : base(builder) { }

			public string FilterableColumnId { get { return (string)this["FilterableColumnId"]; } }
			public string ColumnName { get { return this["ColumnName"] as string; } }
			public string StoredProcedureTableName { get { return this["StoredProcedureTableName"] as string; } }
			public string StoredProcedureColumnName { get { return this["StoredProcedureColumnName"] as string; } }
			public string DataSourceTableName { get { return this["DataSourceTableName"] as string; } }
			public string DataSourceColumnName { get { return this["DataSourceColumnName"] as string; } }
			public string Datatype { get { return this["Datatype"] as string; } }
			/// <summary>
			/// Falls back to ColumnName when no display name is stored.
			/// </summary>
			public string DisplayName { get { return this["DisplayName"] as string ?? ColumnName; } }
			public string AvailabilityComponent { get { return this["AvailabilityComponent"] as string; } }

			public FilterableColumnDatatype DatatypeEnum
			{
				get
				{
					// For example a Datatype of "Money" matches the Description of MonetaryAmount
					// and "MonetaryAmount" matches its member name, while "money" or null matches
					// nothing, because the compare is case-sensitive.
					foreach (FieldInfo member in typeof(FilterableColumnDatatype).GetFields(BindingFlags.Public | BindingFlags.Static))
					{
						DescriptionAttribute[] description = (DescriptionAttribute[])member.GetCustomAttributes(typeof(DescriptionAttribute), false);
						if (member.Name == Datatype || (description.Length > 0 && description[0].Description == Datatype))
							return (FilterableColumnDatatype)member.GetValue(null);
					}
					return FilterableColumnDatatype.AlphanumericChars;
				}
			}

			public bool IsAListProviderCombo { get { return DatatypeEnum == FilterableColumnDatatype.ListProvider; } }
			public bool IsACustomList { get { return DatatypeEnum == FilterableColumnDatatype.CustomList; } }

			/// <summary>The field code of the column's custom format; the metadata gives none.</summary>
			public int CorrespondenceCode { get { return 0; } }

			/// <summary>A column is available unless it names an availability component that the Components metadata doesn't list.</summary>
			public bool IsAvailable
			{
				// A non-null component from CreateComponentFromName counts as available.
				get { return string.IsNullOrEmpty(AvailabilityComponent) || Sage.Business.AOF.SageEntityService.CreateComponentFromName(AvailabilityComponent) != null; }
			}

			public override string ToString()
			{
				return DisplayName;
			}
		}

		public class FilterCriteriaTermRow : DataRow
		{
			internal FilterCriteriaTermRow(DataRowBuilder builder) : base(builder) { }

			public string FilterCriteriaTermId { get { return (string)this["FilterCriteriaTermId"]; } }
			/// <summary>
			/// A null value reads as 0.
			/// </summary>
			public int DisplayOrder { get { return IsNull("DisplayOrder") ? 0 : (int)this["DisplayOrder"]; } }

			public string FilterableColumnId
			{
				get { return this["FilterableColumnId"] as string; }
				set { this["FilterableColumnId"] = value; }
			}

			public int LogicalOperatorId
			{
				// A null value reads as 0, which is First.
				get { return IsNull("LogicalOperatorId") ? 0 : (int)this["LogicalOperatorId"]; }
				set { this["LogicalOperatorId"] = value; }
			}

			public int ComparisonOperatorId
			{
				// A null value reads as 0, which is Is.
				get { return IsNull("ComparisonOperatorId") ? 0 : (int)this["ComparisonOperatorId"]; }
				set { this["ComparisonOperatorId"] = value; }
			}

			public LogicalOperator LogicalOperator
			{
				get { return (LogicalOperator)LogicalOperatorId; }
				set { LogicalOperatorId = (int)value; }
			}

			public ComparisonOperator ComparisonOperator
			{
				// There is no setter; the operator is changed through ComparisonOperatorId.
				get { return (ComparisonOperator)ComparisonOperatorId; }
			}

			public FilterRow FilterRow
			{
				get { return (FilterRow)GetParentRow("FilterFilterCriteriaTerm"); }
			}

			public FilterableColumnRow FilterableColumnRow
			{
				// Null when the term's column id matches none of the reference's filterable
				// columns.
				get { return FilterRow.FilterReferenceRow.GetFilterableColumnByID(FilterableColumnId); }
			}

			/// <summary>The term's values in the order they were added.</summary>
			public string[] Values
			{
				// A null value reads as an empty string.
				get { return GetChildRows("FilterCriteriaTermFilterCriteriaTermValue").Select(v => v["Value"] as string ?? "").ToArray(); }
			}

			public string Value1
			{
				get { return ValueAt(0); }
				set { SetValueAt(0, value); }
			}

			public string Value2
			{
				get { return ValueAt(1); }
				set { SetValueAt(1, value); }
			}

			/// <summary>All the values, separated by commas.</summary>
			public string ConcatenatedValues
			{
				// For example the values "A" and "B" give "A,B".
				get { return string.Join(",", Values); }
			}

			internal void AddValue(string value)
			{
				// The term must already be in a FilterReferenceDataSet, since its key and
				// reference name are copied into the new value row.
				FilterReferenceDataSet dataSet = (FilterReferenceDataSet)Table.DataSet;
				DataRow row = dataSet.FilterCriteriaTermValue.NewRow();
				row["FilterCriteriaTermValueId"] = Guid.NewGuid().ToString();
				row["FilterCriteriaTermId"] = FilterCriteriaTermId;
				row["Value"] = value;
				row["FilterReferenceName"] = this["FilterReferenceName"];
				dataSet.FilterCriteriaTermValue.Rows.Add(row);
			}

			private string ValueAt(int index)
			{
				string[] values = Values;
				// Null past the last value, so Value2 of a single-value term is null.
				return index < values.Length ? values[index] : null;
			}

			private void SetValueAt(int index, string value)
			{
				// With no values, setting Value2 first adds an empty value at index 0 and then the
				// new value at index 1.
				DataRow[] rows = GetChildRows("FilterCriteriaTermFilterCriteriaTermValue");
				if (index < rows.Length)
				{
					rows[index]["Value"] = value;
					return;
				}
				for (int i = rows.Length; i < index; i++)
					AddValue("");
				AddValue(value);
			}

			/// <summary>The term as a DataView row filter on the column it tests.</summary>
			internal string ToRowFilter()
			{
				// The term's column must exist; otherwise column is null and the next line throws.
				FilterableColumnRow column = FilterableColumnRow;
				string name = "[" + column.ColumnName + "]";
				FilterableColumnDatatype type = column.DatatypeEnum;
				switch (ComparisonOperator)
				{
					case ComparisonOperator.IsNot:
						return name + " <> " + Literal(Value1, type);
					case ComparisonOperator.IsBetween:
						// For example, for a Money column "Amount" with values "10" and "20" this
						// gives "([Amount] >= 10 AND [Amount] <= 20)", with both bounds included.
						return "(" + name + " >= " + Literal(Value1, type) + " AND " + name + " <= " + Literal(Value2, type) + ")";
					case ComparisonOperator.StartsWith:
						// DataView LIKE takes * as its wildcard; for example "AB" gives "[Name]
						// LIKE 'AB*'".
						return name + " LIKE '" + Escape(Value1) + "*'";
					case ComparisonOperator.Contains:
						return name + " LIKE '*" + Escape(Value1) + "*'";
					case ComparisonOperator.IsToday:
						// The range runs from midnight today up to, but not including, midnight
						// tomorrow.
						return Between(name, System.DateTime.Today, System.DateTime.Today.AddDays(1));
					case ComparisonOperator.IsWithin:
						System.DateTime today = System.DateTime.Today;
						// The value is parsed by member name and is case-sensitive: null means
						// ThisMonth, and an unknown name makes Enum.Parse throw ArgumentException.
						switch ((CalendarPeriod)Enum.Parse(typeof(CalendarPeriod), Value1 ?? "ThisMonth"))
						{
							case CalendarPeriod.ThisWeek:
								// Sunday is 0 in DayOfWeek, so the week starts on Sunday; on a
								// Wednesday the start is three days back and the end is the next
								// Sunday, not included.
								System.DateTime start = today.AddDays(-(int)today.DayOfWeek);
								return Between(name, start, start.AddDays(7));
							case CalendarPeriod.ThisYear:
								return Between(name, new System.DateTime(today.Year, 1, 1), new System.DateTime(today.Year + 1, 1, 1));
							default:
								return Between(name, new System.DateTime(today.Year, today.Month, 1), new System.DateTime(today.Year, today.Month, 1).AddMonths(1));
						}
					default:
						// Is, and any id not listed above, compares for equality.
						return name + " = " + Literal(Value1, type);
				}
			}

			private static string Between(string name, System.DateTime from, System.DateTime to)
			{
				// The dates are written in invariant MM/dd/yyyy between # signs, so each bound is
				// a midnight.
				return string.Format(CultureInfo.InvariantCulture, "({0} >= #{1:MM/dd/yyyy}# AND {0} < #{2:MM/dd/yyyy}#)", name, from, to);
			}

			internal static string Literal(object value, FilterableColumnDatatype type)
			{
				switch (type)
				{
					case FilterableColumnDatatype.Integer:
					case FilterableColumnDatatype.DecimalNumber:
					case FilterableColumnDatatype.MonetaryAmount:
						// The value is parsed in the current culture and written in the invariant
						// one, so "1,5" under a comma-decimal culture gives "1.5"; a null gives
						// "0", but an empty string throws FormatException. Integer columns go
						// through decimal too.
						return Convert.ToDecimal(value, CultureInfo.CurrentCulture).ToString(CultureInfo.InvariantCulture);
					case FilterableColumnDatatype.Boolean:
						// Accepts "True" or "False" in any case, matching the BooleanValue
						// descriptions; a null gives false.
						return Convert.ToBoolean(value, CultureInfo.InvariantCulture) ? "true" : "false";
					case FilterableColumnDatatype.Date:
					case FilterableColumnDatatype.DateTime:
						// For example, 31 December 2024 at 14:05 gives "#12/31/2024 14:05:00#"; a
						// null gives DateTime.MinValue.
						return string.Format(CultureInfo.InvariantCulture, "#{0:MM/dd/yyyy HH:mm:ss}#", Convert.ToDateTime(value, CultureInfo.CurrentCulture));
					default:
						// Every other type, including lists, is compared as quoted text.
						return "'" + Escape(Convert.ToString(value, CultureInfo.InvariantCulture)) + "'";
				}
			}

			private static string Escape(string value)
			{
				// Quotes are doubled, and the LIKE wildcards are bracketed so they match
				// literally; for example "O'Neil" gives "O''Neil" and "5*" gives "5[*]".
				return (value ?? "").Replace("'", "''").Replace("*", "[*]").Replace("%", "[%]");
			}
		}

		public class FilterCriteriaTermValueRow : DataRow
		{
			/// <summary>
			/// Value rows have no typed members; the term rows read and write their "Value" column
			/// by name.
			/// </summary>
			internal FilterCriteriaTermValueRow(DataRowBuilder builder) : base(builder) { }
		}

		#endregion
	}
}
