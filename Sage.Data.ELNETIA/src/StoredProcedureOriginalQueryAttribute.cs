using System;

namespace Sage.Data.ELNETIA
{
	/// <summary>Tags a stored-procedure method (see IDataBridge) with its original CREATE PROCEDURE text.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class StoredProcedureOriginalQueryAttribute : Attribute
	{
		private readonly string _query;

		public StoredProcedureOriginalQueryAttribute(string query)
		{
			_query = query;
		}

		public string Query
		{
			get { return _query; }
		}
	}
}
