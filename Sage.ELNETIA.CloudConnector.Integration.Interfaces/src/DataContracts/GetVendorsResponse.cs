using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>The vendors given to the connector, with the hash of their values.</summary>
	[DataContract]
	public class GetVendorsResponse : EntityContainer<Vendor>
	{
		public GetVendorsResponse(IEnumerable<string> warnings, string hash, bool unchanged, Vendor[] vendors)
			: base(warnings, hash, unchanged, vendors)
		{
		}

		public GetVendorsResponse(IEnumerable<ErrorInformation> errors, TimeSpan retryAfter, IEnumerable<string> warnings)
			: base(errors, retryAfter, warnings)
		{
		}
	}
}
