using System.Collections.ObjectModel;

namespace VelreLor.LicenseAdmin.Core.Entities
{
    /// <summary>A licence the server holds: its name, ID, the uses allocated to it and, for mobile licences, its users.</summary>
    public class LicenseInfoRow
    {
        public string License { get; set; }

        public string LicenseID { get; set; }

        public int AllocatedUses { get; set; }

        public ObservableCollection<MobileLicenseInfoRow> MobileLicenseInfoList { get; } = new ObservableCollection<MobileLicenseInfoRow>();
    }
}
