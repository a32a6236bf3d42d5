// Stand-in for Pervasive.Data.SqlClient.PsqlParameter: a parameter that PsqlCommand binds in SQLite.
using System.Data;
using System.Data.Common;

namespace Pervasive.Data.SqlClient
{
	public sealed class PsqlParameter : DbParameter
	{
		private DbType _dbType = DbType.String;

		public PsqlParameter()
		{
			Direction = ParameterDirection.Input;
			SourceVersion = DataRowVersion.Current;
		}

		public override DbType DbType
		{
			get { return _dbType; }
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
			_dbType = DbType.String;
		}
	}
}
