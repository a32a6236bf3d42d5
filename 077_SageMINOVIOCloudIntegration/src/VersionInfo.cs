/*
 * Answers the interface and product version queries of IVersionInfo by forwarding both calls to a
 * DataConnectionVerifier created with each instance.
 */
using Sage.MINOVIO.CloudIntegration.Common;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;

namespace Sage.MINOVIO.CloudIntegration
{
    public class VersionInfo : IVersionInfo
    {
        private DataConnectionVerifier dcv = new DataConnectionVerifier();

        public GetInterfaceVersionResponse GetInterfaceVersion()
        {
            return this.dcv.GetInterfaceVersion();
        }

        public GetProductVersionResponse GetProductVersion()
        {
            return this.dcv.GetProductVersion();
        }
    }
}
