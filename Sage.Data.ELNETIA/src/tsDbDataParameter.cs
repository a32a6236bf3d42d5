/*
 * A plain named value that tsDbCommand binds into a procedure call, or copies into the SQL command
 * it runs. Its other properties are only stored, starting as DbType.Object, an input direction,
 * nullable, size 0 and the current row version.
 */
using System.Data;
using System.Data.Common;

namespace Sage.Data.ELNETIA
{
	/// <summary>A named value for a tsDbCommand; "@name" binds the call string's [!Type:...:@name].</summary>
	public class tsDbDataParameter : DbParameter
	{
		private DbType _dbType = DbType.Object;
		private ParameterDirection _direction = ParameterDirection.Input;
		private bool _isNullable = true;
		private string _parameterName = "";
		private int _size;
		private string _sourceColumn = "";
		private bool _sourceColumnNullMapping;
		private DataRowVersion _sourceVersion = DataRowVersion.Current;
		private object _value;

		public tsDbDataParameter()
		{
		}

		/// <summary>
		/// Sets only the name and value; the name may carry a leading '@' or not, since lookups
		/// ignore it.
		/// </summary>
		public tsDbDataParameter(string parameterName, object value)
		{
			_parameterName = parameterName;
			_value = value;
		}

		public override DbType DbType
		{
			get { return _dbType; }
			set { _dbType = value; }
		}

		public override ParameterDirection Direction
		{
			get { return _direction; }
			set { _direction = value; }
		}

		public override bool IsNullable
		{
			get { return _isNullable; }
			set { _isNullable = value; }
		}

		public override string ParameterName
		{
			get { return _parameterName; }
			set { _parameterName = value; }
		}

		public override int Size
		{
			get { return _size; }
			set { _size = value; }
		}

		public override string SourceColumn
		{
			get { return _sourceColumn; }
			set { _sourceColumn = value; }
		}

		public override bool SourceColumnNullMapping
		{
			get { return _sourceColumnNullMapping; }
			set { _sourceColumnNullMapping = value; }
		}

		public override DataRowVersion SourceVersion
		{
			get { return _sourceVersion; }
			set { _sourceVersion = value; }
		}

		public override object Value
		{
			get { return _value; }
			set { _value = value; }
		}

		public override void ResetDbType()
		{
			// Resets the type to Object, its starting value.
			_dbType = DbType.Object;
		}
	}
}
