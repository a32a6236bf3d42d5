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
    }
}
