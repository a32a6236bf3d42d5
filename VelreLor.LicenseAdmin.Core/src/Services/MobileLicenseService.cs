using System;
using System.Collections.Generic;
using System.Linq;
using VelreLor.LicenseAdmin.Core.Entities;
using VelreLor.LicenseAdmin.Core.Interfaces;

namespace VelreLor.LicenseAdmin.Core.Services
{
    /// <summary>The licences that carry users (those with users or named mobile) and the users they can be given to.</summary>
    public class MobileLicenseService : IMobileLicenseService
    {
        private readonly ILicenseAdminService _licenseAdminService;

        public MobileLicenseService(ILicenseAdminService licenseAdminService)
        {
            _licenseAdminService = licenseAdminService;
        }

        public IList<LicenseInfoRow> MobileLicenses => _licenseAdminService.LicenseInfo
            .Where(row => row.MobileLicenseInfoList.Count > 0 || (row.License ?? "").IndexOf("Mobile", StringComparison.OrdinalIgnoreCase) >= 0)
            .ToList();

        public IList<Tuple<string, string, string, string>> Users => _licenseAdminService.MobileUsers;
    }
}
