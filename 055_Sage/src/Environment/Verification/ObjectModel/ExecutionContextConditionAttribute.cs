namespace Sage.Environment.Verification.ObjectModel
{
    using System;

    /// <summary>
    ///     Names the execution contexts in which the host runs a system check.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ExecutionContextConditionAttribute : Attribute
    {
        public ExecutionContextConditionAttribute(ExecutionContext executionContext)
        {
            ExecutionContext = executionContext;
        }

        public ExecutionContext ExecutionContext { get; }
    }
}
