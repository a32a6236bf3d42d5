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
        RemoteApp = 4,
        GUI = 8,
        Console = 16,
        ResidualForest = 32,
        WebDeploy = 64,
        InstallMode = 128,
        RepairMode = 256,
        Any = LocalApp | LocalAppInTenant | RemoteApp | GUI | Console | ResidualForest | WebDeploy | InstallMode | RepairMode
    }
}
