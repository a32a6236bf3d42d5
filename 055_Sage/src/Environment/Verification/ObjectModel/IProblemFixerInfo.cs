namespace Sage.Environment.Verification.ObjectModel
{
    using System;

    /// <summary>
    ///     Names the fixer of a failed check: its type (a <see cref="ProblemFixer" />), the rights it needs and whether the
    ///     host may run it without asking.
    /// </summary>
    public interface IProblemFixerInfo
    {
        Type FixerType { get; }

        ElevationRequirement ElevationRequirement { get; }

        AutoFixBehavior AutoFixBehavior { get; }
    }
}
