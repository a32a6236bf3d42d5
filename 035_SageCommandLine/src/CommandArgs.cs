/*
 * Holds either a flat list of options or a list of sub-commands, and parses a token list against
 * whichever one was given. Options are checked for unique names and sorted once, at construction.
 * Parsing then hands the same shrinking list to each option in that order, and any token left over
 * is an error. With sub-commands, the first token selects one, is removed, and the rest goes to
 * that sub-command's own CommandArgs. Errors and help requests found here are thrown as a
 * CommandLineException that carries the usage text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Sage.CommandLine
{
    public class CommandArgs
    {
        /// <summary>
        /// Only one of Arguments and SubCommands is set, depending on which constructor ran, and
        /// GetUsage and Parses branch on which one is non-null.
        /// </summary>
        public readonly List<Argument> Arguments;

        public readonly List<SubCommand> SubCommands;

        /// <summary>
        /// Set before the chosen sub-command parses its own arguments, so it still names the match
        /// when that parse throws. It stays empty for sets of plain options.
        /// </summary>
        public string ParsedSubCommandName = string.Empty;

        public CommandArgs(List<Argument> arguments, string programName = "", string usageExample = "", bool isSubCommand = false)
        {
            // Check for a null list.
            if (arguments == null)
                throw new CommandLineException(string.Format(CultureInfo.InvariantCulture, "Parameter \"{0}\" cannot be null.", nameof(arguments)));

            // Check the given arguments, make sure the short name and long name are unique.
            if (arguments.Select(arg => arg.ShortName).Distinct().Count() != arguments.Count)
            {
                throw new CommandLineException(string.Format(
                    CultureInfo.InvariantCulture,
                    "Each short name must be unique (case sensitive). List of short names: {0}.",
                    string.Join(", ", arguments.Select(arg => arg.ShortName.ToString()))));
            }

            // Long names ignore case here, matching how FindFlagIndex looks them up.
            if (arguments.Select(args => args.LongName).Distinct(StringComparer.InvariantCultureIgnoreCase).Count() != arguments.Count)
            {
                throw new CommandLineException(string.Format(
                    CultureInfo.InvariantCulture,
                    "Each long name must be unique (case insensitive). List of long names: {0}.",
                    string.Join(", ", arguments.Select(arg => arg.LongName))));
            }

            // The caller's list is kept rather than copied, so the sort below reorders that same
            // list.
            Arguments = arguments;
            SubCommands = null;
            IsSubCommand = isSubCommand;

            // Sort the arguments so that the required ones are listed first and then sort by the shortname.
            Arguments.Sort((x, y) =>
            {
                if (x.Required != y.Required)
                    return x.Required ? -1 : 1;

                return char.ToUpperInvariant(x.ShortName).CompareTo(char.ToUpperInvariant(y.ShortName));
            });

            ProgramName = programName;
            UsageExample = usageExample;
        }

        /// <summary>
        /// IsSubCommand is left false here, so usage output treats this set as top-level.
        /// </summary>
        public CommandArgs(List<SubCommand> subCommands, string programName = "", string usageExample = "")
        {
            // Check for a null list.
            if (subCommands == null)
                throw new CommandLineException(string.Format(CultureInfo.InvariantCulture, "Parameter \"{0}\" cannot be null.", nameof(subCommands)));

            Arguments = null;
            SubCommands = subCommands;

            // Sort the sub commands.
            SubCommands.Sort((x, y) => string.Compare(x.CommandName, y.CommandName, StringComparison.InvariantCultureIgnoreCase));

            ProgramName = programName;
            UsageExample = usageExample;
        }

        public bool IsSubCommand { get; }

        public string ProgramName { get; }

        public string UsageExample { get; }

        public string GetUsage()
        {
            var usage = new StringBuilder();

            if (!IsSubCommand)
            {
                string currentProgramName = ProgramName;

                // Without a given name, the file name of the assembly containing this code is
                // shown, and the version always comes from that same file.
                if (string.IsNullOrWhiteSpace(currentProgramName))
                    currentProgramName = Path.GetFileName(Assembly.GetExecutingAssembly().Location);

                string programVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
                usage.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} {1}", currentProgramName, programVersion));
            }

            if (!string.IsNullOrWhiteSpace(UsageExample))
                usage.AppendLine(UsageExample);

            usage.AppendLine();

            if (Arguments != null)
            {
                foreach (Argument argument in Arguments)
                {
                    usage.AppendLine(argument.GetUsage());
                    usage.AppendLine();
                }

                // The help line is added only at top level; SubCommand builds its sets with
                // IsSubCommand true.
                if (!IsSubCommand)
                    usage.AppendLine("\t-h, --help\t\tDisplay this help message.");
            }
            else if (SubCommands != null)
            {
                foreach (SubCommand subCommand in SubCommands)
                {
                    usage.AppendLine(subCommand.GetUsage());
                }

                if (!IsSubCommand)
                    usage.AppendLine("    -h, --help\t\tDisplay this help message.");
            }

            return usage.ToString();
        }

        /// <summary>
        /// Compares ignoring case against the name stored during Parses, which is empty until a
        /// sub-command matches.
        /// </summary>
        public bool IsParsedSubCommand(string commandName)
        {
            return ParsedSubCommandName.Equals(commandName, StringComparison.InvariantCultureIgnoreCase);
        }

        public void Parse(string[] args)
        {
            var argList = args.ToList();
            Parses(ref argList);
        }

        public void Parses(ref List<string> inputArgs)
        {
            if (inputArgs == null)
                throw new CommandLineException("Input argument list cannot be null.", GetUsage());

            // A help token anywhere in the list stops parsing: -h must match exactly, while --help
            // and /? ignore case. The empty message makes WriteToConsole print only the usage.
            if (inputArgs.Contains("--help", StringComparer.InvariantCultureIgnoreCase) ||
                inputArgs.Contains("-h", StringComparer.InvariantCulture) ||
                inputArgs.Contains("/?", StringComparer.InvariantCultureIgnoreCase))
            {
                throw new CommandLineException(string.Empty, GetUsage());
            }

            // Parse the arguments if they exist.
            if (Arguments != null)
            {
                var errors = new List<string>();

                // One option's error does not stop the loop, so a single run reports all failing
                // options together, joined by newlines.
                foreach (Argument argument in Arguments)
                {
                    try
                    {
                        argument.Parses(ref inputArgs);
                    }
                    catch (CommandLineException exception)
                    {
                        errors.Add(exception.Message);
                    }
                }

                // Tokens that no option removed, such as an unknown flag or a repeated one, are
                // reported as one error.
                if (inputArgs.Count > 0)
                    errors.Add(string.Format(CultureInfo.InvariantCulture, "Failed to parse: {0}", string.Join(" ", inputArgs)));

                if (errors.Count > 0)
                    throw new CommandLineException(string.Join("\n", errors), GetUsage());
            }
            else if (SubCommands != null)
            {
                // Get the subcommand names for prettier errors.
                IEnumerable<string> subCommandNames = SubCommands.Select(x => x.CommandName);

                // If there are no command-line arguments, assume that they wanted the help menu.
                if (inputArgs.Count < 1)
                    throw new CommandLineException(string.Format(CultureInfo.InvariantCulture, "At lease one command is required.  Available commands: {0}.", string.Join(", ", subCommandNames)), GetUsage());

                // Look for a sub command that matches the first parameter..
                bool subcommandNotMatched = true;

                foreach (SubCommand subCommand in SubCommands)
                {
                    // Leading slashes are stripped from both sides and case is ignored, so
                    // "/Build" selects a command named "build".
                    if (inputArgs[0].TrimStart('/').Equals(subCommand.CommandName.TrimStart('/'), StringComparison.InvariantCultureIgnoreCase))
                    {
                        subcommandNotMatched = false;
                        ParsedSubCommandName = subCommand.CommandName;
                        // The command name is removed before delegating, so the sub-command sees
                        // only its own options.
                        inputArgs.RemoveAt(0);
                        subCommand.Parses(ref inputArgs);
                        break;
                    }
                }

                if (subcommandNotMatched)
                    throw new CommandLineException(string.Format(CultureInfo.InvariantCulture, "Failed to parse command \"{0}\".  Supported commands: {1}", inputArgs[0], string.Join(", ", subCommandNames)), GetUsage());
            }
        }
    }
}
