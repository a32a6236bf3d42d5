/*
 * Answers the connector's version and credential requests; each public method wraps one check in
 * its response type. Administrator checks log in to a security manager COM object that is created
 * anew on every call. Connection checks try to open a data folder with the given credentials, and
 * any failure counts as "no". ValidCredentials and ValidConnectionsForCredentials share
 * Connections, which tries every folder the list provider returns.
 */
using System;
using System.Collections.Generic;
using System.Security;
using Interop.tsAuthInterfaces;
using Sage.Activation;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataServices;
using Sage.GoldInterop;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    // Inside the namespace, the name would otherwise be the enclosing Sage.MINOVIO.DataConnectionProvider namespace.
    using DataConnectionProvider = Sage.MINOVIO.DataConnectionProvider.DataConnectionProvider;

    /// <summary>
    /// The connector's checks of versions and credentials. Application administrators are the
    /// installation's users of the security manager; other credentials are those of the data
    /// folders, valid where they open one.
    /// </summary>
    public class DataConnectionVerifier
    {
        private const string SecurityManagerProgId = "tsGoldSecurityManager.SecurityManager";

        public GetInterfaceVersionResponse GetInterfaceVersion()
        {
            // Reports the version of the assembly that defines IVersionInfo, not the product's
            // version.
            return new GetInterfaceVersionResponse(typeof(IVersionInfo).Assembly.GetName().Version.ToString());
        }

        public GetProductVersionResponse GetProductVersion()
        {
            return new GetProductVersionResponse(new MINOVIOApplicationInfo().GetMINOVIOVersion());
        }

        public ApplicationAdministratorCredentialsRequiredResponse ApplicationAdministratorCredentialsRequired()
        {
            // Administrator credentials are required only when the security manager reports
            // security as enabled.
            return new ApplicationAdministratorCredentialsRequiredResponse(SecurityManager().IsSecurityEnabled());
        }

        public ValidApplicationAdministratorResponse ValidApplicationAdministrator(string userName, SecureString password)
        {
            return new ValidApplicationAdministratorResponse(IsApplicationAdministrator(userName, password));
        }

        public ValidConnectionsForCredentialsResponse ValidConnectionsForCredentials(string userName, SecureString password)
        {
            return new ValidConnectionsForCredentialsResponse(Connections(userName, password).ToArray());
        }

        public ValidCredentialsResponse ValidCredentials(string userName, SecureString password)
        {
            // True when at least one listed folder opens. An empty list gives false.
            return new ValidCredentialsResponse(Connections(userName, password).Count > 0);
        }

        public ValidateConnectionResponse ValidateConnection(string userName, SecureString password, string connectionInfo)
        {
            // The connection text is tried as a data folder with these credentials.
            return new ValidateConnectionResponse(Opens(userName, password, connectionInfo));
        }

        /// <summary>The data folders of the user's roles that the credentials open.</summary>
        private List<Connection> Connections(string userName, SecureString password)
        {
            // The administrator check runs once per call and its result is handed to the provider.
            // Each listed folder is still opened with the same credentials before it is kept.
            bool administrator = IsApplicationAdministrator(userName, password);
            List<Connection> connections = new List<Connection>();
            foreach (Connection connection in new DataFolderListProvider(userName, password, administrator).GetDataFolderList())
            {
                if (Opens(userName, password, connection.ConnectionInformation))
                {
                    connections.Add(connection);
                }
            }
            return connections;
        }

        private static bool Opens(string userName, SecureString password, string dataFolder)
        {
            // The using block disposes the provider whether the connection opens or throws.
            using (DataConnectionProvider provider = new DataConnectionProvider(userName, password, dataFolder))
            {
                try
                {
                    // Any exception while connecting is reported as false, not passed to the
                    // caller.
                    provider.EstablishConnection();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        private static bool IsApplicationAdministrator(string userName, SecureString password)
        {
            // Login takes a plain string, so the SecureString is unwrapped first. Only
            // LSEC_SUCCESS counts; every other result means not an administrator.
            return SecurityManager().Login(userName, SecurityUtility.ToUnencryptedString(password)) == eLResult.LSEC_SUCCESS;
        }

        private static ISecurity SecurityManager()
        {
            // A new COM instance is made from the ProgId on each call; nothing is cached.
            return (ISecurity)TypeFactory.CreateCOMComponent(SecurityManagerProgId);
        }
    }
}
