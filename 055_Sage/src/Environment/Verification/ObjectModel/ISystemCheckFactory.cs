namespace Sage.Environment.Verification.ObjectModel
{
    using System.Collections.ObjectModel;

    /// <summary>
    ///     Creates the system checks that an assembly supplies.
    /// </summary>
    public interface ISystemCheckFactory
    {
        ReadOnlyCollection<ISystemCheck> CreateSystemChecks();
    }
}
