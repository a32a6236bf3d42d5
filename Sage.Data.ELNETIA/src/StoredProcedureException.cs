using System;

namespace Sage.Data.ELNETIA
{
	/// <summary>Thrown when a stored procedure can't be found, bound or run.</summary>
	[Serializable]
	public class StoredProcedureException : Exception
	{
		public StoredProcedureException(string message)
			: base(message)
		{
		}

		public StoredProcedureException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
