using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>An error given back to the connector: the message for the user and its details.</summary>
	[DataContract]
	public class ErrorInformation
	{
		public ErrorInformation(string message)
			: this(message, message)
		{
		}

		public ErrorInformation(string message, string details)
		{
			Message = message;
			Details = details;
		}

		[DataMember]
		public string Message { get; set; }

		[DataMember]
		public string Details { get; set; }
	}
}
