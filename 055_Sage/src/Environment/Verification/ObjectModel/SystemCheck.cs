namespace Sage.Environment.Verification.ObjectModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;

    /// <summary>
    ///     The base of a system check: it gathers the detail lines that <see cref="DoExecute" /> writes, and reads the
    ///     arguments the host gives it.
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
        ///     Gets the arguments of the host's command line, by name (without the slash): "/WORKSTATION" gives
        ///     WORKSTATION with an empty value, "/WORKSTATION:false" gives it the value false.
        /// </summary>
        public IDictionary<string, string> Arguments { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        ///     Runs the check; the details of an earlier run are cleared first.
        /// </summary>
        public ISystemCheckResult Execute()
        {
            details.Clear();
            return DoExecute();
        }

        /// <summary>
        ///     A link in the details that opens <paramref name="topicUri" /> of the help file <paramref name="helpFile" />.
        /// </summary>
        public static string FormatShowHelpHyperlink(string helpFile, string topicUri, string displayText)
        {
            return string.Format(CultureInfo.InvariantCulture, "<a href=\"showhelp:{0}::{1}\">{2}</a>", helpFile, topicUri, displayText);
        }

        protected abstract ISystemCheckResult DoExecute();

        protected void AddDetailsItem(string item)
        {
            details.Add(item);
        }

        protected void AddDetailsHeaderItem(string header)
        {
            details.Add(header);
        }

        protected void AddDetailsNamedValueItem(string name, object value)
        {
            details.Add(string.Format(CultureInfo.CurrentCulture, "{0}: {1}", name, value));
        }

        /// <summary>
        ///     The argument <paramref name="name" />: true when it is given without a value, else its value; false when
        ///     it isn't given. (The caption and message are the question a host with a window asks when it isn't.)
        /// </summary>
        /// <exception cref="FormatException">The value is neither true nor false.</exception>
        protected bool GetBooleanArgument(string name, string caption, string message)
        {
            string value;
            if (!Arguments.TryGetValue(name, out value))
            {
                return false;
            }
            return value.Length == 0 || bool.Parse(value);
        }
    }
}
