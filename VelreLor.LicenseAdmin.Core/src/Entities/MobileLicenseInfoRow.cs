namespace VelreLor.LicenseAdmin.Core.Entities
{
    /// <summary>A user holding a use of a mobile licence.</summary>
    public class MobileLicenseInfoRow
    {
        public string LicenseID { get; set; }

        public string UserID { get; set; }

        public string UserName { get; set; }

        public string UserFullName { get; set; }

        public string WindowsUser { get; set; }
    }
}
