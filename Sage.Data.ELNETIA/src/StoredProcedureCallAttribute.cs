using System;

namespace Sage.Data.ELNETIA
{
	/// <summary>Tags a stored-procedure method (see IDataBridge) with the call string that runs it.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class StoredProcedureCallAttribute : Attribute
	{
		private readonly string _callString;

		public StoredProcedureCallAttribute(string callString)
		{
			_callString = callString;
		}

		public string CallString
		{
			get { return _callString; }
		}
	}
}
