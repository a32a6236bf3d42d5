/*
 * Holds a fixer's type, the rights it needs and its auto-fix choice. All three are set once by the
 * constructor and never change.
 */
namespace Sage.Environment.Verification.ObjectModel
{
    using System;

    public sealed class ProblemFixerInfo : IProblemFixerInfo
    {
        /// <summary>
        /// fixerType is stored as given; nothing here checks that it derives from ProblemFixer.
        /// </summary>
        public ProblemFixerInfo(Type fixerType, ElevationRequirement elevationRequirement, AutoFixBehavior autoFixBehavior)
        {
            FixerType = fixerType;
            ElevationRequirement = elevationRequirement;
            AutoFixBehavior = autoFixBehavior;
        }

        public Type FixerType { get; }

        public ElevationRequirement ElevationRequirement { get; }

        public AutoFixBehavior AutoFixBehavior { get; }
    }
}
