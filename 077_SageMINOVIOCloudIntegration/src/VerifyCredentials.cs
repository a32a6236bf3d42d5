/*
 * Fulfils IVerifyCredentials by forwarding each call and its arguments unchanged to one
 * DataConnectionVerifier, created together with this object and reused for every call on it.
 * Nothing is checked, traced or changed here, so each answer is whatever that verifier returns.
 */
using Sage.MINOVIO.CloudIntegration.Common;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;

namespace Sage.MINOVIO.CloudIntegration
{
    public class VerifyCredentials : IVerifyCredentials
    {
        /// <summary>
        /// dcv is for Data Connection Verifier, because we are using it to connect
        /// and verify the credentials against the company database.
        /// </summary>
        private DataConnectionVerifier dcv = new DataConnectionVerifier();

        /// <summary>
        /// Takes no arguments, unlike the other checks below, which all pass on a user name and
        /// secure password.
        /// </summary>
        public ApplicationAdministratorCredentialsRequiredResponse ApplicationAdministratorCredentialsRequired()
        {
            return this.dcv.ApplicationAdministratorCredentialsRequired();
        }

        public ValidApplicationAdministratorResponse ValidApplicationAdministrator(string userName, System.Security.SecureString password)
        {
            return this.dcv.ValidApplicationAdministrator(userName, password);
        }

        public ValidConnectionsForCredentialsResponse ValidConnectionsForCredentials(string userName, System.Security.SecureString password)
        {
            return this.dcv.ValidConnectionsForCredentials(userName, password);
        }


        public ValidCredentialsResponse ValidCredentials(string userName, System.Security.SecureString password)
        {
            return this.dcv.ValidCredentials(userName, password);
        }

        /// <summary>
        /// The only check that also passes on connection information as well as the credentials.
        /// </summary>
        public ValidateConnectionResponse ValidateConnection(string userName, System.Security.SecureString password, string connectionInfo)
        {
            return this.dcv.ValidateConnection(userName, password, connectionInfo);
        }
    }
}
