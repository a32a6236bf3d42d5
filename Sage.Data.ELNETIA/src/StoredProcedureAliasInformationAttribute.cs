using System;

namespace Sage.Data.ELNETIA
{
	/// <summary>
	/// Tags a stored-procedure method with its result aliases and the columns they stand for, and the
	/// aliases of its tables and the tables they stand for.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class StoredProcedureAliasInformationAttribute : Attribute
	{
		private readonly string[] _columnAliases;
		private readonly string[] _columns;
		private readonly string[] _tableAliases;
		private readonly string[] _tables;

		public StoredProcedureAliasInformationAttribute(string[] columnAliases, string[] columns, string[] tableAliases, string[] tables)
		{
			_columnAliases = columnAliases;
			_columns = columns;
			_tableAliases = tableAliases;
			_tables = tables;
		}

		public string[] ColumnAliases
		{
			get { return _columnAliases; }
		}

		public string[] Columns
		{
			get { return _columns; }
		}

		public string[] TableAliases
		{
			get { return _tableAliases; }
		}

		public string[] Tables
		{
			get { return _tables; }
		}
	}
}
