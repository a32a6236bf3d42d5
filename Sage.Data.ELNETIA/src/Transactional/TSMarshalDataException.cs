using System;
using System.Runtime.Serialization;

namespace Sage.Data.ELNETIA.Transactional
{
	/// <summary>
	/// A failure of the data layer on a data file: its error code, and the operation (the table or
	/// file) it happened on.
	/// </summary>
	[Serializable]
	public class TSMarshalDataException : Exception
	{
		private readonly tsErrorCodes _errorCode;
		private readonly string _operation;

		public TSMarshalDataException(string message, tsErrorCodes errorCode, string operation, Exception innerException)
			: base(message, innerException)
		{
			_errorCode = errorCode;
			_operation = operation;
		}

		protected TSMarshalDataException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			_errorCode = (tsErrorCodes)info.GetInt32("ErrorCode");
			_operation = info.GetString("Operation");
		}

		public tsErrorCodes GetErrorCode()
		{
			return _errorCode;
		}

		public string GetOperation()
		{
			return _operation;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("ErrorCode", (int)_errorCode);
			info.AddValue("Operation", _operation);
		}
	}
}
