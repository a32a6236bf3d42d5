/*
 * Models a single command-line option and pulls its value out of a token list that it changes in
 * place. The abstract base holds the names, description and required flag shared by every option
 * kind, and finds a flag by its short or long form. Argument<T> adds a default and a typed value.
 * Parses removes each token it consumes, so whatever is left afterwards is input that no option
 * claimed, which CommandArgs reports as an error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Sage.CommandLine
{
    public abstract class Argument
    {
        public abstract string GetUsage();

        /// <summary>
        /// Implementations take the list by reference and remove the tokens they consume, and
        /// callers use the leftover tokens to detect unclaimed input.
        /// </summary>
        public abstract void Parses(ref List<string> args);

        public string Description { get; protected set; }

        public string Example { get; set; }

        public string LongName { get; protected set; }

        public bool Required { get; protected set; }

        public char ShortName { get; protected set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "-{0}, --{1,-15}, {2}.", ShortName, LongName, Required ? " (required)" : "(optional)");
        }

        /// <summary>
        /// Looks first for "-" plus ShortName, compared case-sensitively, then for "--" plus
        /// LongName ignoring case, and returns -1 if neither appears. Only the first occurrence is
        /// found, so a second copy of a repeated flag stays in the list.
        /// </summary>
        protected int FindFlagIndex(List<string> args)
        {
            int index = args.FindIndex(a => a.Equals("-" + ShortName, StringComparison.InvariantCulture));

            if (index < 0)
                index = args.FindIndex(a => a.Equals("--" + LongName, StringComparison.InvariantCultureIgnoreCase));

            return index;
        }
    }

    public class Argument<T> : Argument
    {
        /// <summary>
        /// Creates a new instance of the Argument.
        /// </summary>
        public Argument(char shortName, string longName, string description)
        {
            // These names are rejected because CommandArgs treats -h and --help as usage requests
            // before any option is parsed.
            if (shortName.Equals('h') || longName.Equals("help", StringComparison.InvariantCultureIgnoreCase))
                throw new CommandLineException("Arguments 'h' and \"help\" are reserved for command usage.");

            // char is unsigned, so this rejects only '\0'.
            if (shortName <= 0)
                throw new CommandLineException(string.Format(CultureInfo.InvariantCulture, "The specified parameter \"{0}\" was out of the range of valid values.  Choose a valid character.", nameof(shortName)));

            ShortName = shortName;
            LongName = longName.ToLowerInvariant();
            Description = description;
            Required = true;
        }

        /// <summary>
        /// Creates a new instance of the Argument.
        /// </summary>
        public Argument(char shortName, string longName, string description, T defaultValue)
            : this(shortName, longName, description)
        {
            DefaultValue = defaultValue;
            Required = false;
        }

        public T DefaultValue { get; }

        public T Value { get; set; }

        public override string GetUsage()
        {
            // The default is rendered through Convert.ChangeType, and a blank result is shown as
            // two quote marks.
            string currentDefaultValue = (string)Convert.ChangeType(DefaultValue, typeof(string));
            currentDefaultValue = string.IsNullOrWhiteSpace(currentDefaultValue) ? "\"\"" : currentDefaultValue;

            return string.Format(
                CultureInfo.InvariantCulture,
                "\t-{0}, --{1,-15}\t{2} ({3}){4}",
                ShortName,
                LongName,
                Description,
                Required ? "Required" : "Default: " + currentDefaultValue,
                string.IsNullOrWhiteSpace(Example) ? string.Empty : Environment.NewLine + "\t\t\t\tExample: " + Example);
        }

        public override void Parses(ref List<string> args)
        {
            int indexOfArg = FindFlagIndex(args);

            if (indexOfArg < 0)
            {
                if (Required)
                    throw new CommandLineException(string.Format(CultureInfo.InvariantCulture, "-{0} or --{1,-15}\tInput value is required.", ShortName, LongName));

                Value = DefaultValue;
            }
            else
            {
                // Removing the flag shifts the value token down to indexOfArg. Example: with
                // ["-n","5","x"] the flag is found at 0, "5" then sits at 0, is converted and
                // removed, and ["x"] is left.
                args.RemoveAt(indexOfArg);

                // A bool option is a switch: its presence alone sets true, and no value token is
                // consumed.
                if (typeof(T) == typeof(bool))
                {
                    Value = (T)Convert.ChangeType(true, typeof(T));
                }
                else
                {
                    // Only string options treat a following token that starts with "-" as a
                    // missing value. Other types pass it on to the conversion, so a value such as
                    // "-5" can still be read.
                    if (indexOfArg >= args.Count || (typeof(T) == typeof(string) && args[indexOfArg].StartsWith("-")))
                        throw new CommandLineException(string.Format(CultureInfo.InvariantCulture, "-{0} or --{1,-15}\tInput value is missing.", ShortName, LongName));

                    try
                    {
                        // Any exception from the conversion is rethrown below as a
                        // CommandLineException that carries the option's names.
                        Value = (T)Convert.ChangeType(args[indexOfArg], typeof(T));
                        args.RemoveAt(indexOfArg);
                    }
                    catch (Exception exception)
                    {
                        throw new CommandLineException(string.Format(CultureInfo.InvariantCulture, "-{0} or --{1,-15}\t{2}", ShortName, LongName, exception.Message));
                    }
                }
            }
        }

        public override string ToString()
        {
            string currentDefaultValue = (string)Convert.ChangeType(DefaultValue, typeof(string));
            currentDefaultValue = string.IsNullOrWhiteSpace(currentDefaultValue) ? "\"\"" : currentDefaultValue;

            string requiredDefault = Required ? "required" : string.Format(CultureInfo.InvariantCulture, "default: {0}", currentDefaultValue);
            return string.Format(CultureInfo.InvariantCulture, "-{0}, --{1,-15}, value: {2} ({3}).", ShortName, LongName, Value, requiredDefault);
        }
    }
}
