using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>The jobs given to the connector, with the hash of their values.</summary>
	[DataContract]
	public class GetJobsResponse : EntityContainer<Job>
	{
		public GetJobsResponse(IEnumerable<string> warnings, string hash, bool unchanged, Job[] jobs)
			: base(warnings, hash, unchanged, jobs)
		{
		}

		public GetJobsResponse(IEnumerable<ErrorInformation> errors, TimeSpan retryAfter, IEnumerable<string> warnings)
			: base(errors, retryAfter, warnings)
		{
		}
	}
}
