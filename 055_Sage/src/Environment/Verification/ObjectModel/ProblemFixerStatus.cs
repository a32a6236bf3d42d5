namespace Sage.Environment.Verification.ObjectModel
{
    /// <summary>
    ///     How a fixer ended; <see cref="Success" /> and <see cref="ResolutionSuccessfullyApplied" /> both mean mended.
    /// </summary>
    public enum ProblemFixerStatus
    {
        Fail,
        Success,
        ResolutionCouldNotBeApplied,
        ResolutionSuccessfullyApplied
    }
}
