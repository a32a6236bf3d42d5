using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>The answer to a posting: the entries accepted, those rejected with why, and the traces.</summary>
	[DataContract]
	public class PostEntryResponse<T> : ResponseBase
	{
		public PostEntryResponse(IEnumerable<string> traces)
			: base(traces)
		{
		}

		public PostEntryResponse(IEnumerable<ErrorInformation> errors, TimeSpan retryAfter, IEnumerable<string> traces)
			: base(errors, retryAfter, traces)
		{
		}

		[DataMember]
		public List<T> AcceptedPostings { get; set; }

		[DataMember]
		public List<EntityErrorInformation<T>> RejectedPostings { get; set; }
	}
}
