/*
 * What ProblemFixer.Execute returns: the status the fixer ended with.
 */
namespace Sage.Environment.Verification.ObjectModel
{
    public interface IProblemFixerResult
    {
        ProblemFixerStatus Status { get; }
    }
}
