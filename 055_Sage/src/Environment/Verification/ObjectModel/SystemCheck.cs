namespace Sage.Environment.Verification.ObjectModel
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    ///     The base of a system check: it gathers the detail lines that <see cref="DoExecute" /> writes.
    /// </summary>
    public abstract class SystemCheck : ISystemCheck
    {
        private readonly List<string> details = new List<string>();

        protected SystemCheck(string title)
        {
            Title = title;
        }

        public string Title { get; }

        public ReadOnlyCollection<string> Details
        {
            get { return details.AsReadOnly(); }
        }

        /// <summary>
        ///     Runs the check; the details of an earlier run are cleared first.
        /// </summary>
        public ISystemCheckResult Execute()
        {
            details.Clear();
            return DoExecute();
        }

        protected abstract ISystemCheckResult DoExecute();

        protected void AddDetailsItem(string item)
        {
            details.Add(item);
        }
    }
}
