using System;
using System.Data;

namespace Sage.Data.AOF
{
	/// <summary>
	/// A value or change refused for a column of a row, with how serious the refusal is.
	/// </summary>
	[Serializable]
	public class RowColumnException : Exception
	{
		public enum MessageType
		{
			Undefined,
			Critical,
			Abort
		}

		[NonSerialized]
		private readonly DataRow _row;
		private readonly string _columnName;
		private readonly DataRowAction _action;
		private readonly MessageType _type;

		public RowColumnException(DataRow row, string columnName, string message, DataRowAction action, MessageType type)
			: base(message)
		{
			_row = row;
			_columnName = columnName;
			_action = action;
			_type = type;
		}

		public DataRow Row
		{
			get { return _row; }
		}

		public string ColumnName
		{
			get { return _columnName; }
		}

		public DataRowAction Action
		{
			get { return _action; }
		}

		public MessageType Type
		{
			get { return _type; }
		}
	}
}
