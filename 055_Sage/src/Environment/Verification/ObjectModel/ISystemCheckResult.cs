namespace Sage.Environment.Verification.ObjectModel
{
    /// <summary>
    ///     The outcome of one run of a system check.
    /// </summary>
    public interface ISystemCheckResult
    {
        ISystemCheck SystemCheck { get; }

        bool Passed { get; }

        string Message { get; }

        /// <summary>Gets what failed and the fixer that may mend it; null when the check passed.</summary>
        SystemCheckFailureInfo FailureInfo { get; }
    }
}
