/*
 * Answers whether the credentials belong to an application administrator; it starts with no
 * warnings and no errors, so Succeeded is true unless Errors is set afterwards.
 */
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>Whether the credentials are an application administrator's.</summary>
	[DataContract]
	public class ValidApplicationAdministratorResponse : ResponseBase
	{
		public ValidApplicationAdministratorResponse(bool isValid)
			: base(new string[0])
		{
			IsValid = isValid;
		}

		[DataMember]
		public bool IsValid { get; set; }
	}
}
