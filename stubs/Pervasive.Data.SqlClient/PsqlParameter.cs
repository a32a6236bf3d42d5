// Stand-in for Pervasive.Data.SqlClient.PsqlParameter: a parameter that PsqlCommand binds in SQLite.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace Pervasive.Data.SqlClient
{
	public sealed class PsqlParameter : DbParameter
	{
		private DbType? _dbType;

		public PsqlParameter()
		{
			Direction = ParameterDirection.Input;
			SourceVersion = DataRowVersion.Current;
		}

		/// <summary>As set, else the type of the value (String while there is none).</summary>
		public override DbType DbType
		{
			get { return _dbType ?? (Value == null || Value is DBNull ? DbType.String : new SqliteParameter { Value = Value }.DbType); }
			set { _dbType = value; }
		}

		public override ParameterDirection Direction { get; set; }
		public override bool IsNullable { get; set; }
		public override string ParameterName { get; set; }
		public override int Size { get; set; }
		public override string SourceColumn { get; set; }
		public override bool SourceColumnNullMapping { get; set; }
		public override DataRowVersion SourceVersion { get; set; }
		public override object Value { get; set; }

		public override void ResetDbType()
		{
			_dbType = null;
		}
	}
}
