namespace Sage.ELNETIA.Licensing.Interfaces
{
    /// <summary>
    /// What the entitlement server answered when the licence server phoned home or applied an offline licence file.
    /// Pass and Success are the same answer under the two names that the callers use.
    /// </summary>
    public enum PhoneHomeResult
    {
        Success = 0,
        Pass = Success,
        Cancelled,
        BadCommunication,
        UnknownRegistrationInfo,
        NotAuthorized,
        NoAvailableLicenses,
        InvalidConfiguration,
        OfflineFileInvalidSignature,
        OfflineFileExpired,
        OfflineFileCustomerNameMismatch,
        OfflineFileServerFingerprintMismatch,
        InvalidVersion
    }
}
