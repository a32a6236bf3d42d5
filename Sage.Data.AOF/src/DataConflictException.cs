using System;
using System.Data;

namespace Sage.Data.AOF
{
	/// <summary>
	/// An update found the row changed or removed in the database since it was read.
	/// </summary>
	[Serializable]
	public class DataConflictException : Exception
	{
		[NonSerialized]
		private readonly DataRow _row;

		public DataConflictException(DataRow row, string message, Exception innerException)
			: base(message, innerException)
		{
			_row = row;
		}

		public DataRow Row
		{
			get { return _row; }
		}
	}
}
