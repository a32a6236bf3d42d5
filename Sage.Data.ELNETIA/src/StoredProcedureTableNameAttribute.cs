using System;

namespace Sage.Data.ELNETIA
{
	/// <summary>Tags a stored-procedure method (see IDataBridge) with the table it reads or writes.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class StoredProcedureTableNameAttribute : Attribute
	{
		private readonly string _tableName;

		public StoredProcedureTableNameAttribute(string tableName)
		{
			_tableName = tableName;
		}

		public string TableName
		{
			get { return _tableName; }
		}
	}
}
