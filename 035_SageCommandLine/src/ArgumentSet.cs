/*
 * Defines an option whose value must be one of a fixed list of strings. Like Argument<T>, it finds
 * its flag through FindFlagIndex and removes what it consumes. Unlike a typed option, it always
 * expects a value after the flag and checks it against ValidInputs before accepting it. Errors are
 * gathered and thrown once at the end, prefixed with the option's names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Sage.CommandLine
{
    public class ArgumentSet : Argument
    {
        /// <summary>
        /// Creates a new instance of the Argument.
        /// </summary>
        public ArgumentSet(char shortName, string longName, string description, string[] validInputs)
        {
            // An empty list would make every input invalid, so at least one choice is required.
            if (validInputs == null || validInputs.Length < 1)
                throw new CommandLineException("A set of valid inputs is required.");

            ShortName = shortName;
            LongName = longName.ToLowerInvariant();
            Description = description;
            ValidInputs = validInputs;
            Required = true;
        }

        /// <summary>
        /// Creates a new instance of the Argument.
        /// </summary>
        public ArgumentSet(char shortName, string longName, string description, string[] validInputs, string defaultValue)
            : this(shortName, longName, description, validInputs)
        {
            DefaultValue = defaultValue;
            Required = false;
        }

        public string DefaultValue { get; }

        public string[] ValidInputs { get; }

        public string Value { get; private set; }

        public override string GetUsage()
        {
            string currentDefaultValue = string.IsNullOrWhiteSpace(DefaultValue) ? "\"\"" : DefaultValue;

            return string.Format(
                CultureInfo.InvariantCulture,
                "\t-{0}, --{1,-15}\t{2} ({3}){4}{5}",
                ShortName,
                LongName,
                Description,
                Required ? "Required" : "Default: " + currentDefaultValue,
                Environment.NewLine + "\t\t\t\tValid Choices: " + string.Join(", ", ValidInputs),
                string.IsNullOrWhiteSpace(Example) ? string.Empty : Environment.NewLine + "\t\t\t\tExample: " + Example);
        }

        public override void Parses(ref List<string> args)
        {
            // Each branch only records its error, and the single throw at the end formats every
            // error the same way with the short and long names.
            string error = string.Empty;
            int indexOfArg = FindFlagIndex(args);

            if (indexOfArg < 0)
            {
                if (Required)
                    error = "Input value is required.";
                else
                    Value = DefaultValue;
            }
            else
            {
                // The value is read at indexOfArg + 1 while the flag is still in the list. A
                // missing token, or one that starts with "-", counts as no value.
                if (indexOfArg + 1 >= args.Count || args[indexOfArg + 1].StartsWith("-"))
                {
                    error = "Input value is missing.";
                }
                else
                {
                    string inputValue = args[indexOfArg + 1];

                    // Matching ignores case, and Value keeps the text as typed rather than the
                    // matching entry: with choices {"Debug"}, the input "debug" is accepted and
                    // stored as "debug".
                    if (!ValidInputs.Contains(inputValue, StringComparer.CurrentCultureIgnoreCase))
                    {
                        error = string.Format(CultureInfo.InvariantCulture, "{0} is an invalid input value.  Valid choices: {1}.", inputValue, string.Join(", ", ValidInputs));
                    }
                    else
                    {
                        Value = inputValue;
                        // Both removals use the same index: the first drops the flag, which moves
                        // the value into its place for the second.
                        args.RemoveAt(indexOfArg);
                        args.RemoveAt(indexOfArg);
                    }
                }
            }

            if (!string.IsNullOrWhiteSpace(error))
                throw new CommandLineException(string.Format(CultureInfo.InvariantCulture, "-{0} or --{1}\t{2}", ShortName, LongName, error));
        }

        public override string ToString()
        {
            string requiredDefault = Required ? "required" : string.Format(CultureInfo.InvariantCulture, "default: {0}", string.IsNullOrWhiteSpace(DefaultValue) ? "\"\"" : DefaultValue);
            return string.Format(CultureInfo.InvariantCulture, "-{0}, --{1,-15}, value: {2} ({3}).", ShortName, LongName, Value, requiredDefault);
        }
    }
}
