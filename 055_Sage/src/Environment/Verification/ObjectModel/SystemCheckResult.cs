namespace Sage.Environment.Verification.ObjectModel
{
    /// <summary>
    ///     The outcome of one run of a system check.
    /// </summary>
    public sealed class SystemCheckResult : ISystemCheckResult
    {
        private SystemCheckResult(ISystemCheck systemCheck, bool passed, string message)
        {
            SystemCheck = systemCheck;
            Passed = passed;
            Message = message;
        }

        public ISystemCheck SystemCheck { get; }

        public bool Passed { get; }

        public string Message { get; }

        public static ISystemCheckResult CreatePassResult(ISystemCheck systemCheck, string message)
        {
            return new SystemCheckResult(systemCheck, true, message);
        }
    }
}
