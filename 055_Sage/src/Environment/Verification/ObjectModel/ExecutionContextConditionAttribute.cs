namespace Sage.Environment.Verification.ObjectModel
{
    using System;

    /// <summary>
    ///     Names the execution contexts in which the host runs a system check, and whether it runs only when no one is
    ///     there to answer.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ExecutionContextConditionAttribute : Attribute
    {
        public ExecutionContextConditionAttribute(ExecutionContext executionContext)
            : this(executionContext, false)
        {
        }

        public ExecutionContextConditionAttribute(ExecutionContext executionContext, bool nonInteractiveOnly)
        {
            ExecutionContext = executionContext;
            NonInteractiveOnly = nonInteractiveOnly;
        }

        public ExecutionContext ExecutionContext { get; }

        public bool NonInteractiveOnly { get; }
    }
}
