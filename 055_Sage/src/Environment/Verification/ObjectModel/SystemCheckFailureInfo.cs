namespace Sage.Environment.Verification.ObjectModel
{
    /// <summary>
    ///     What a failed check tells the user: a description, or the fixer that may mend the problem.
    /// </summary>
    public sealed class SystemCheckFailureInfo
    {
        public SystemCheckFailureInfo(string description)
        {
            Description = description;
        }

        public SystemCheckFailureInfo(IProblemFixerInfo problemFixerInfo)
        {
            ProblemFixerInfo = problemFixerInfo;
        }

        public string Description { get; }

        /// <summary>Gets the fixer, or null when there is none.</summary>
        public IProblemFixerInfo ProblemFixerInfo { get; }
    }
}
