using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>A filter (such as a job or vendor) the connector gives for a report request.</summary>
	[DataContract]
	public class SystemFilterParamValue
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Value { get; set; }
	}
}
