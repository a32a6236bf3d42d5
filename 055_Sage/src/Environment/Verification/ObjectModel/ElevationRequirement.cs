namespace Sage.Environment.Verification.ObjectModel
{
    /// <summary>
    ///     The rights a fixer needs.
    /// </summary>
    public enum ElevationRequirement
    {
        None,
        ClientMachineLocalAdministrator,
        ElevationRequired
    }
}
