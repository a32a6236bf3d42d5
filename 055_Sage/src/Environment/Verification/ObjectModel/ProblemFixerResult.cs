/*
 * Carries how a fixer ended; the status is set at construction and never changes.
 */
namespace Sage.Environment.Verification.ObjectModel
{
    public sealed class ProblemFixerResult : IProblemFixerResult
    {
        public ProblemFixerResult(ProblemFixerStatus status)
        {
            Status = status;
        }

        public ProblemFixerStatus Status { get; }
    }
}
