namespace VelreLor.LicenseAdmin.ViewModels
{
    /// <summary>The user's answer in the use-allocation window.</summary>
    public enum AllocationCountResult
    {
        Cancel,
        AllocateAll,
        AllocateOne
    }
}
