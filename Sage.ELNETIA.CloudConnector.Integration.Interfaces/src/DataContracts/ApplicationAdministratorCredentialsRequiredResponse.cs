/*
 * Answers whether the connector must give administrator credentials; it is built with no warnings
 * or errors, so Succeeded starts true.
 */
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>Whether the connector must give an application administrator's credentials.</summary>
	[DataContract]
	public class ApplicationAdministratorCredentialsRequiredResponse : ResponseBase
	{
		public ApplicationAdministratorCredentialsRequiredResponse(bool required)
			: base(new string[0])
		{
			Required = required;
		}

		[DataMember]
		public bool Required { get; set; }
	}
}
