/*
 * Declares the checks on administrator credentials, user credentials and connections. Each check
 * answers with its own response type.
 */
using System.Security;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces
{
	/// <summary>The credential and connection checks the connector asks a plug-in for.</summary>
	public interface IVerifyCredentials
	{
		/// <summary>
		/// Takes no credentials, so callers can ask whether administrator credentials are needed
		/// before asking for them.
		/// </summary>
		ApplicationAdministratorCredentialsRequiredResponse ApplicationAdministratorCredentialsRequired();
		ValidApplicationAdministratorResponse ValidApplicationAdministrator(string userName, SecureString password);
		ValidConnectionsForCredentialsResponse ValidConnectionsForCredentials(string userName, SecureString password);
		ValidCredentialsResponse ValidCredentials(string userName, SecureString password);
		ValidateConnectionResponse ValidateConnection(string userName, SecureString password, string connectionInfo);
	}
}
