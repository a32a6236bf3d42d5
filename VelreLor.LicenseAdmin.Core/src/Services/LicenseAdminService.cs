/*
 * Passes most calls straight to the proxy and keeps only what PhoneHome sends: a registration set
 * by the caller and the allocation mode. The two SetAllocationMode methods are the only way to
 * change that mode, and each overwrites the other.
 */
using System.Collections.Generic;
using Sage.ELNETIA.Licensing.Interfaces;
using VelreLor.LicenseAdmin.Core.Entities;
using VelreLor.LicenseAdmin.Core.Interfaces;

namespace VelreLor.LicenseAdmin.Core.Services
{
    /// <summary>
    /// Keeps the registration and the allocation mode chosen, and hands them to the licence server on each phone home.
    /// </summary>
    public class LicenseAdminService : ILicenseAdminService
    {
        private readonly ILicenseProxyService _proxy;
        /// <summary>
        /// Null until set; RegistrationInfo then falls back to the proxy's.
        /// </summary>
        private RegistrationInfo _registrationInfo;
        private IDictionary<string, int> _requestedUses;
        private bool _acquireSingle;

        public LicenseAdminService(ILicenseProxyService proxy)
        {
            _proxy = proxy;
        }

        public string ServerName => _proxy.ServerName;

        public RegistrationInfo RegistrationInfo
        {
            // Setting null brings back the proxy's registration on the next read.
            get => _registrationInfo ?? _proxy.RegistrationInfo;
            set => _registrationInfo = value;
        }

        public IEnumerable<LicenseInfoRow> LicenseInfo => _proxy.LicenseInfo;

        public IList<System.Tuple<string, string, string, string>> MobileUsers => _proxy.MobileUsers;

        public PhoneHomeResult PhoneHome()
        {
            // Before any SetAllocationMode call this sends null uses and false, so the proxy keeps
            // the uses as they are.
            return _proxy.PhoneHome(RegistrationInfo, _requestedUses, _acquireSingle);
        }

        public PhoneHomeResult ApplyOfflineLicenseFile(string fileName) => _proxy.ApplyOfflineLicenseFile(fileName);

        public DeauthorizeLicenseServerResult DeauthorizeLicenseServer() => _proxy.DeauthorizeLicenseServer();

        public void SetAllocationModeAquireSingle()
        {
            _acquireSingle = true;
            // Single mode drops any requested uses, so the two never go together.
            _requestedUses = null;
        }

        public void SetAllocationModeAquireRequested(IDictionary<string, int> requestedUses)
        {
            _acquireSingle = false;
            _requestedUses = requestedUses;
        }

        public bool EnableSupportTools(string password) => _proxy.EnableSupportTools(password);

        public void DisableSupportTools() => _proxy.DisableSupportTools();
    }
}
