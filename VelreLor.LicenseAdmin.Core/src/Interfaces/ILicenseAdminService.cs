/*
 * Lets the window set a registration and an allocation mode that the next PhoneHome sends,
 * alongside offline licence files, deauthorisation and support tools.
 */
using System.Collections.Generic;
using Sage.ELNETIA.Licensing.Interfaces;
using VelreLor.LicenseAdmin.Core.Entities;

namespace VelreLor.LicenseAdmin.Core.Interfaces
{
    /// <summary>Administers this licence server: registration, phone home with the chosen allocation, support tools.</summary>
    public interface ILicenseAdminService
    {
        string ServerName { get; }

        RegistrationInfo RegistrationInfo { get; set; }

        IEnumerable<LicenseInfoRow> LicenseInfo { get; }

        IList<System.Tuple<string, string, string, string>> MobileUsers { get; }

        PhoneHomeResult PhoneHome();

        PhoneHomeResult ApplyOfflineLicenseFile(string fileName);

        DeauthorizeLicenseServerResult DeauthorizeLicenseServer();

        /// <summary>
        /// The next phone home asks for one use of each licence.
        /// </summary>
        void SetAllocationModeAquireSingle();

        /// <summary>
        /// The next phone home asks for the given uses per licence.
        /// </summary>
        void SetAllocationModeAquireRequested(IDictionary<string, int> requestedUses);

        bool EnableSupportTools(string password);

        void DisableSupportTools();
    }
}
