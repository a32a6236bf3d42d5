// Stand-in for the licence server's client: the licence server and the entitlement server behind it aren't here.
// It always refuses: phone home answers NotAuthorized, an offline licence file is refused, deauthorizing is refused,
// support tools can't be enabled; nothing is registered or allocated. No key, file or setting passes it.
using System;
using System.Collections.Generic;
using Sage.ELNETIA.Licensing.Interfaces;
using VelreLor.LicenseAdmin.Core;
using VelreLor.LicenseAdmin.Core.Entities;
using VelreLor.LicenseAdmin.Core.Interfaces;

namespace VelreLor.LicenseAdmin.Infrastructure.Services
{
    public class LicenseProxyService : ILicenseProxyService, IDisposable
    {
        public string ServerName => Environment.MachineName;

        public RegistrationInfo RegistrationInfo => null;

        public IList<LicenseInfoRow> LicenseInfo { get; } = new List<LicenseInfoRow>();

        /// <summary>The product's users, as the licence service's database lists them; none unless added.</summary>
        public IList<Tuple<string, string, string, string>> MobileUsers { get; } = new List<Tuple<string, string, string, string>>();

        /// <summary>True once support tools were turned off.</summary>
        public bool SupportToolsDisabled { get; private set; }

        public PhoneHomeResult PhoneHome(RegistrationInfo registrationInfo, IDictionary<string, int> requestedUses, bool acquireSingle)
        {
            return PhoneHomeResult.NotAuthorized;
        }

        public PhoneHomeResult ApplyOfflineLicenseFile(string fileName)
        {
            return PhoneHomeResult.OfflineFileInvalidSignature;
        }

        public DeauthorizeLicenseServerResult DeauthorizeLicenseServer()
        {
            return DeauthorizeLicenseServerResult.ServerNotAuthorized;
        }

        public bool EnableSupportTools(string password)
        {
            return false;
        }

        public void DisableSupportTools()
        {
            SupportToolsDisabled = true;
        }

        public void Dispose()
        {
        }
    }
}
