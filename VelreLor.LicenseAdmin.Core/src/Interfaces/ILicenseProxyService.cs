using System;
using System.Collections.Generic;
using Sage.ELNETIA.Licensing.Interfaces;
using VelreLor.LicenseAdmin.Core.Entities;

namespace VelreLor.LicenseAdmin.Core.Interfaces
{
    /// <summary>The client of the licence server and, through it, of the entitlement server.</summary>
    public interface ILicenseProxyService
    {
        string ServerName { get; }

        RegistrationInfo RegistrationInfo { get; }

        IList<LicenseInfoRow> LicenseInfo { get; }

        /// <summary>The product's users that mobile licences can be given to: ID, user name, full name, Windows user.</summary>
        IList<Tuple<string, string, string, string>> MobileUsers { get; }

        /// <summary>Registers with the given details and asks for the given uses per licence (null: keep), or one of each.</summary>
        PhoneHomeResult PhoneHome(RegistrationInfo registrationInfo, IDictionary<string, int> requestedUses, bool acquireSingle);

        PhoneHomeResult ApplyOfflineLicenseFile(string fileName);

        DeauthorizeLicenseServerResult DeauthorizeLicenseServer();

        bool EnableSupportTools(string password);

        void DisableSupportTools();
    }
}
