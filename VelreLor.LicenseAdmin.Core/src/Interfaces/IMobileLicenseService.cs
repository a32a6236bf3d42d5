using System;
using System.Collections.Generic;
using VelreLor.LicenseAdmin.Core.Entities;

namespace VelreLor.LicenseAdmin.Core.Interfaces
{
    /// <summary>The mobile licences and the users they can be given to.</summary>
    public interface IMobileLicenseService
    {
        IList<LicenseInfoRow> MobileLicenses { get; }

        IList<Tuple<string, string, string, string>> Users { get; }
    }
}
