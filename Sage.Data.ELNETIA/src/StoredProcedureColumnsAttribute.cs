using System;

namespace Sage.Data.ELNETIA
{
	/// <summary>Tags a stored-procedure method with the columns it returns ("*" for all).</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class StoredProcedureColumnsAttribute : Attribute
	{
		private readonly string[] _columns;

		public StoredProcedureColumnsAttribute(params string[] columns)
		{
			_columns = columns;
		}

		public string[] Columns
		{
			get { return _columns; }
		}
	}
}
