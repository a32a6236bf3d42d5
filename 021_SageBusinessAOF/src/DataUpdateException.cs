using System;

namespace Sage.Business.AOF
{
	/// <summary>
	/// A save that the database refused; a row changed by another user since it was read has the
	/// DBConcurrencyException as inner exception.
	/// </summary>
	[Serializable]
	public class DataUpdateException : Exception
	{
		public DataUpdateException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
