/*
 * A named command with its own options, wrapping a CommandArgs created with IsSubCommand true so
 * that its usage leaves out the program header and help line. Parses runs those options over the
 * tokens that follow the command name. When that throws a CommandLineException, it rethrows it
 * with this command's usage in place of the inner one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Sage.CommandLine
{
    public class SubCommand
    {
        public SubCommand(string commandName, string description, IEnumerable<Argument> arguments, string example = "")
        {
            CommandName = commandName;
            Description = description;
            SubCommandArguments = new CommandArgs(arguments.ToList(), "", "", true);
            Example = example;
        }

        public string CommandName { get; }

        public CommandArgs SubCommandArguments { get; }

        public string Description { get; }

        public string Example { get; }

        public string GetUsage()
        {
            var usage = new StringBuilder();

            if (!string.IsNullOrWhiteSpace(Example))
                usage.AppendLine(Example);

            usage.AppendLine(string.Format(CultureInfo.InvariantCulture, "    {0,-26}\t{1}", CommandName, Description));
            // The inner usage begins with a blank line, because a sub-command set has no header or
            // usage example, and it is indented here by one tab.
            usage.Append(string.Format(CultureInfo.InvariantCulture, "\t{0}", SubCommandArguments.GetUsage()));

            return usage.ToString();
        }

        public void Parses(ref List<string> inputArgs)
        {
            try
            {
                if (inputArgs.Contains("--help", StringComparer.InvariantCultureIgnoreCase) ||
                    inputArgs.Contains("-h", StringComparer.InvariantCulture))
                {
                    Console.WriteLine(GetUsage());
                    return;
                }

                SubCommandArguments.Parses(ref inputArgs);

                if (inputArgs.Count > 0)
                    throw new CommandLineException(string.Format(CultureInfo.InvariantCulture, "Failed to parse: {0}", string.Join(" ", inputArgs)));
            }
            catch (CommandLineException commandLineException)
            {
                // Replacing UsageInfo and then using a bare throw keeps the original message and
                // stack trace, while the usage shown lists this command's options.
                commandLineException.UsageInfo = GetUsage();
                throw;
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Sub Command: {0} ({1}) {2}.", CommandName, Description, string.Join(" ", SubCommandArguments.Arguments.Select(arg => "--" + arg.LongName)));
        }
    }
}
