using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>The reports given to the connector (the report list as XML), with the hash of the list.</summary>
	[DataContract]
	public class ReportListResponse : ResponseBase
	{
		public ReportListResponse(IEnumerable<string> warnings, string hash, bool unchanged, string reportList)
			: base(warnings)
		{
			Hash = hash;
			Unchanged = unchanged;
			ReportList = reportList;
		}

		public ReportListResponse(IEnumerable<ErrorInformation> errors, TimeSpan retryAfter, IEnumerable<string> warnings)
			: base(errors, retryAfter, warnings)
		{
		}

		[DataMember]
		public string Hash { get; set; }

		[DataMember]
		public bool Unchanged { get; set; }

		[DataMember]
		public string ReportList { get; set; }
	}
}
