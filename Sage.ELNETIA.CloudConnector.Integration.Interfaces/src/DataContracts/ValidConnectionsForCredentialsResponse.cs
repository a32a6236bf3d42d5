/*
 * Returns the connections the credentials can open, starting with no warnings or errors; the array
 * is kept as passed, and a null one is stored as null.
 */
using System.Runtime.Serialization;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataServices;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>The data folders that the credentials open.</summary>
	[DataContract]
	public class ValidConnectionsForCredentialsResponse : ResponseBase
	{
		public ValidConnectionsForCredentialsResponse(Connection[] connections)
			: base(new string[0])
		{
			Connections = connections;
		}

		[DataMember]
		public Connection[] Connections { get; set; }
	}
}
