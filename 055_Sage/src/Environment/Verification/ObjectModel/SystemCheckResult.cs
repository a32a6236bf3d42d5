/*
 * Builds the outcome of a check only through the static factories, since the constructor is
 * private. A pass has no failure info. Soft errors and failures always get one: it is made from
 * the message, or from the exception, when the caller passes none.
 */
namespace Sage.Environment.Verification.ObjectModel
{
    using System;

    /// <summary>
    ///     The outcome of one run of a system check: passed, a soft error (a warning the user may go on past) or a
    ///     failure.
    /// </summary>
    public sealed class SystemCheckResult : ISystemCheckResult
    {
        /// <summary>
        /// Each factory passes one of three flag pairs: pass (true, false), soft error (false,
        /// true) or failure (false, false), so Passed and SoftError are never both true.
        /// </summary>
        private SystemCheckResult(ISystemCheck systemCheck, bool passed, bool softError, string message, SystemCheckFailureInfo failureInfo)
        {
            SystemCheck = systemCheck;
            Passed = passed;
            SoftError = softError;
            Message = message;
            FailureInfo = failureInfo;
        }

        public ISystemCheck SystemCheck { get; }

        public bool Passed { get; }

        public bool SoftError { get; }

        public string Message { get; }

        public SystemCheckFailureInfo FailureInfo { get; }

        public static SystemCheckResult CreatePassResult(ISystemCheck systemCheck, string message)
        {
            return new SystemCheckResult(systemCheck, true, false, message, null);
        }

        public static SystemCheckResult CreateSoftErrorResult(ISystemCheck systemCheck, string message)
        {
            return CreateSoftErrorResult(systemCheck, message, null, null);
        }

        public static SystemCheckResult CreateSoftErrorResult(ISystemCheck systemCheck, string message, SystemCheckFailureInfo failureInfo)
        {
            return CreateSoftErrorResult(systemCheck, message, failureInfo, null);
        }

        /// <param name="exception">What went wrong, or null; it goes into the failure's description.</param>
        public static SystemCheckResult CreateSoftErrorResult(ISystemCheck systemCheck, string message, SystemCheckFailureInfo failureInfo, Exception exception)
        {
            // The exception, if any, is folded into the failure info before the result is built.
            return new SystemCheckResult(systemCheck, false, true, message, WithException(failureInfo, exception));
        }

        public static SystemCheckResult CreateFailResult(ISystemCheck systemCheck, string message)
        {
            return CreateFailResult(systemCheck, message, null);
        }

        public static SystemCheckResult CreateFailResult(ISystemCheck systemCheck, string message, SystemCheckFailureInfo failureInfo)
        {
            // A failure with no info gets one whose Description is the message, so FailureInfo is
            // never null on a failure.
            return new SystemCheckResult(systemCheck, false, false, message, failureInfo ?? new SystemCheckFailureInfo(message));
        }

        /// <summary>
        /// Joins the exception's message onto the description. With info "Disk full" and an
        /// exception saying "Access denied", the result is "Disk full", a newline, then "Access
        /// denied". With no info, the description is the exception's message, or null when there is
        /// no exception. With info but no exception, the info is returned unchanged.
        /// </summary>
        private static SystemCheckFailureInfo WithException(SystemCheckFailureInfo failureInfo, Exception exception)
        {
            if (failureInfo == null)
            {
                failureInfo = new SystemCheckFailureInfo(exception == null ? null : exception.Message);
            }
            else if (exception != null)
            {
                failureInfo = new SystemCheckFailureInfo(failureInfo.Description + System.Environment.NewLine + exception.Message);
            }
            return failureInfo;
        }
    }
}
