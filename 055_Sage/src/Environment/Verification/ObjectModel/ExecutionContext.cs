namespace Sage.Environment.Verification.ObjectModel
{
    using System;

    /// <summary>
    ///     Where a system check may run; a check names every context it suits.
    /// </summary>
    [Flags]
    public enum ExecutionContext
    {
        LocalApp = 1,
        LocalAppInTenant = 2,
        RemoteApp = 4
    }
}
