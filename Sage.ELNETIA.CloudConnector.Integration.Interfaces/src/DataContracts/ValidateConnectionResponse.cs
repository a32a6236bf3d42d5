using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>Whether the credentials open the data folder given.</summary>
	[DataContract]
	public class ValidateConnectionResponse : ResponseBase
	{
		public ValidateConnectionResponse(bool isValid)
			: base(new string[0])
		{
			IsValid = isValid;
		}

		[DataMember]
		public bool IsValid { get; set; }
	}
}
