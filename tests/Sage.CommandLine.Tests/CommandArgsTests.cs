/*
 * Tests the command-line parser. Arguments are declared as typed objects with a short letter, a
 * long name, a description and an optional default, and are passed to CommandArgs either directly
 * or grouped under sub-commands. Parse fills each argument's Value from the given tokens. Every
 * failure, including a help request, is raised as CommandLineException, whose Message states the
 * problem and whose UsageInfo holds the usage text.
 */
using System.Collections.Generic;
using NUnit.Framework;
using Sage.CommandLine;

namespace Sage.CommandLine.Tests
{
    [TestFixture]
    public class CommandArgsTests
    {
        [Test]
        public void Parse_SetsValuesFlagsAndDefaults()
        {
            // This argument has no default, and its long name is in mixed case while the command
            // line uses "--count", so long names match regardless of case.
            var count = new Argument<int>('n', "Count", "How many.");
            // "local" is the default value, and it stays because -s is never given on the command
            // line.
            var name = new Argument<string>('s', "server", "Server name.", "local");
            var verbose = new Argument<bool>('v', "verbose", "Talk more.", false);
            var mode = new ArgumentSet('m', "mode", "Run mode.", new[] { "full", "quick" });
            var args = new CommandArgs(new List<Argument> { count, name, verbose, mode }, "tool");

            // "-5" directly after --count is taken as the value, not as a short option. "-v" on
            // its own sets the bool to true. "QUICK" is accepted for a set that lists "quick" and
            // is kept in the case it was typed.
            args.Parse(new[] { "--count", "-5", "-v", "-m", "QUICK" });

            Assert.That(count.Value, Is.EqualTo(-5));
            Assert.That(name.Value, Is.EqualTo("local"));
            Assert.That(verbose.Value, Is.True);
            Assert.That(mode.Value, Is.EqualTo("QUICK"));
        }

        [Test]
        public void Parse_SubCommand_ParsesItsOwnArguments()
        {
            var target = new Argument<string>('t', "target", "Target.");
            // In the sub-command form, the first token picks the command, and the tokens after it
            // are parsed against that command's arguments.
            var args = new CommandArgs(new List<SubCommand>
            {
                new SubCommand("build", "Builds.", new List<Argument> { target }),
                new SubCommand("clean", "Cleans.", new List<Argument>())
            });

            // "/BUILD" shows that a slash prefix and upper case still select "build".
            args.Parse(new[] { "/BUILD", "-t", "web" });

            Assert.That(args.IsParsedSubCommand("build"), Is.True);
            Assert.That(target.Value, Is.EqualTo("web"));
        }

        [Test]
        public void Parse_BadCommandLines_AreRejectedWithUsage()
        {
            // "many" is not an int. The message gives the argument as "-n or --count" and lists
            // the tokens that could not be used as "many extra".
            var ex = Assert.Throws<CommandLineException>(() =>
                new CommandArgs(new List<Argument> { new Argument<int>('n', "count", "How many.") }).Parse(new[] { "-n", "many", "extra" }));
            StringAssert.Contains("-n or --count", ex.Message);
            StringAssert.Contains("Failed to parse: many extra", ex.Message);
            StringAssert.Contains("--help", ex.UsageInfo);

            // A string option followed straight away by another option token has no value, so it
            // is rejected.
            Assert.Throws<CommandLineException>(() =>
                new CommandArgs(new List<Argument> { new Argument<string>('s', "server", "Server.") }).Parse(new[] { "-s", "-x" }));
            // A value that is not in the ArgumentSet's list is rejected.
            Assert.Throws<CommandLineException>(() =>
                new CommandArgs(new List<Argument> { new ArgumentSet('m', "mode", "Mode.", new[] { "full" }) }).Parse(new[] { "-m", "half" }));

            var sub = new CommandArgs(new List<SubCommand> { new SubCommand("build", "Builds.", new List<Argument>()) });
            // An unknown sub-command produces a message that lists the supported ones, and an
            // empty command line is also an error when sub-commands are declared.
            StringAssert.Contains("Supported commands: build", Assert.Throws<CommandLineException>(() => sub.Parse(new[] { "deploy" })).Message);
            Assert.Throws<CommandLineException>(() => sub.Parse(new string[0]));
        }

        [Test]
        public void Parse_Help_ThrowsEmptyMessageWithUsage()
        {
            var args = new CommandArgs(new List<Argument> { new Argument<int>('n', "count", "How many.") }, "tool", "tool -n 3");

            // "/?" asks for help. It is raised as an exception with an empty Message. UsageInfo
            // starts with the program name and includes the example line given to the constructor.
            var ex = Assert.Throws<CommandLineException>(() => args.Parse(new[] { "/?" }));

            Assert.That(ex.Message, Is.Empty);
            StringAssert.StartsWith("tool ", ex.UsageInfo);
            StringAssert.Contains("tool -n 3", ex.UsageInfo);
        }

        [Test]
        public void Construct_RejectsDuplicateAndReservedNames()
        {
            // Long names are compared without regard to case, so "count" and "COUNT" clash even
            // though their short letters differ.
            Assert.Throws<CommandLineException>(() => new CommandArgs(new List<Argument>
            {
                new Argument<int>('n', "count", "a"), new Argument<int>('c', "COUNT", "b")
            }));
            // "Help" is reserved, so the Argument constructor throws on its own, before any
            // CommandArgs exists.
            Assert.Throws<CommandLineException>(() => new Argument<bool>('x', "Help", "c"));
        }
    }
}
