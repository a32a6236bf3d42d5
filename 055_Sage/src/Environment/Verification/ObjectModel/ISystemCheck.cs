namespace Sage.Environment.Verification.ObjectModel
{
    using System.Collections.ObjectModel;

    /// <summary>
    ///     One check of the system, run by the system check host.
    /// </summary>
    public interface ISystemCheck
    {
        string Title { get; }

        /// <summary>Gets the detail lines the last run wrote.</summary>
        ReadOnlyCollection<string> Details { get; }

        ISystemCheckResult Execute();
    }
}
