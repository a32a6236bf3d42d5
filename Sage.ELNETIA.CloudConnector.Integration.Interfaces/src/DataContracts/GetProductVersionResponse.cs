using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>The version of the accounting product behind the plug-in.</summary>
	[DataContract]
	public class GetProductVersionResponse : ResponseBase
	{
		public GetProductVersionResponse(string version)
			: base(new string[0])
		{
			Version = version;
		}

		[DataMember]
		public string Version { get; set; }
	}
}
