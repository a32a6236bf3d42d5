using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>Whether the credentials open at least one data folder.</summary>
	[DataContract]
	public class ValidCredentialsResponse : ResponseBase
	{
		public ValidCredentialsResponse(bool isValid)
			: base(new string[0])
		{
			IsValid = isValid;
		}

		[DataMember]
		public bool IsValid { get; set; }
	}
}
