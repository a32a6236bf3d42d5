namespace Sage.Environment.Verification.ObjectModel
{
    /// <summary>
    ///     The base of a fixer that the host runs for a failed check (see <see cref="IProblemFixerInfo" />).
    /// </summary>
    public abstract class ProblemFixer
    {
        public IProblemFixerResult Execute()
        {
            return DoExecute();
        }

        protected abstract IProblemFixerResult DoExecute();
    }
}
