namespace VelreLor.LicenseAdmin.Core
{
    /// <summary>Who the licence server is registered to: the client ID and the registration (customer) name.</summary>
    public class RegistrationInfo
    {
        public RegistrationInfo(string clientId, string registrationName)
        {
            ClientId = clientId;
            RegistrationName = registrationName;
        }

        public string ClientId { get; }

        public string RegistrationName { get; }
    }
}
