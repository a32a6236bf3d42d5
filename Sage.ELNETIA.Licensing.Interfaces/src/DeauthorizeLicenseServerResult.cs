namespace Sage.ELNETIA.Licensing.Interfaces
{
    /// <summary>What the entitlement server answered when asked to deauthorize this licence server.</summary>
    public enum DeauthorizeLicenseServerResult
    {
        Success = 0,
        BadCommunication,
        UnknownRegistrationInfo,
        ServerNotAuthorized
    }
}
