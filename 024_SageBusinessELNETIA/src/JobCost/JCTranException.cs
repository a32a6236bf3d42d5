using System;
using System.Runtime.Serialization;

namespace Sage.Business.ELNETIA.JobCost
{
	/// <summary>A Job Cost transaction that can't be made, and the line (from 1) of the entry it comes from.</summary>
	[Serializable]
	public class JCTranException : Exception
	{
		public JCTranException(int lineNumber, string message)
			: base(message)
		{
			LineNumber = lineNumber;
		}

		protected JCTranException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			LineNumber = info.GetInt32("LineNumber");
		}

		public int LineNumber { get; private set; }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("LineNumber", LineNumber);
		}
	}
}
