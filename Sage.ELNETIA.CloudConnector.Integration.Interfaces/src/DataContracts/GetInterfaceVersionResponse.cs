using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>The version of the connector's interfaces that the plug-in implements.</summary>
	[DataContract]
	public class GetInterfaceVersionResponse : ResponseBase
	{
		public GetInterfaceVersionResponse(string version)
			: base(new string[0])
		{
			Version = version;
		}

		[DataMember]
		public string Version { get; set; }
	}
}
