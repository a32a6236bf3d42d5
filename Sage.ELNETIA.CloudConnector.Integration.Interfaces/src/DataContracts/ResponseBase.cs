using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>
	/// What every answer to the connector holds: the warnings, and on failure the errors and when to
	/// ask again.
	/// </summary>
	[DataContract]
	public abstract class ResponseBase
	{
		protected ResponseBase(IEnumerable<string> warnings)
		{
			Warnings = (warnings ?? new string[0]).ToArray();
			Errors = new ErrorInformation[0];
		}

		protected ResponseBase(IEnumerable<ErrorInformation> errors, TimeSpan retryAfter, IEnumerable<string> warnings)
			: this(warnings)
		{
			Errors = (errors ?? new ErrorInformation[0]).ToArray();
			RetryAfter = retryAfter;
		}

		[DataMember]
		public string[] Warnings { get; set; }

		[DataMember]
		public ErrorInformation[] Errors { get; set; }

		[DataMember]
		public TimeSpan RetryAfter { get; set; }

		public bool Succeeded
		{
			get { return Errors.Length == 0; }
		}
	}
}
