using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>The answer to a report request: on success the report is in the file the connector named.</summary>
	[DataContract]
	public class RequestReportResponse : ResponseBase
	{
		public RequestReportResponse(IEnumerable<string> warnings)
			: base(warnings)
		{
		}

		public RequestReportResponse(IEnumerable<ErrorInformation> errors, TimeSpan retryAfter, IEnumerable<string> warnings)
			: base(errors, retryAfter, warnings)
		{
		}
	}
}
