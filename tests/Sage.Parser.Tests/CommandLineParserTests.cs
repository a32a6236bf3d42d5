/*
 * Tests CommandLineParser against the Args owner. A parser is built over the raw arguments, and
 * RegisterOwner hands it the attributed properties to fill; only after that does Parse match each
 * argument to a property, convert its value and return a ParseStatus. A failed Parse keeps its
 * reason in ThrownExceptionMessage. GetUsageMessage then builds its text from the attributes, the
 * owner's examples and that failure. Without a registered owner, Parse returns
 * NoParseableContentRegistered.
 */
using System.Collections.ObjectModel;
using NUnit.Framework;
using Sage.Parser;
using Sage.Parser.Parsers.CommandLine;

namespace Sage.Parser.Tests
{
	public enum Mode { Fast, Slow }

	public class Args : ICommandLine
	{
		[CommandLine("a", Description = "Flag a.")] public bool A { get; set; }
		[CommandLine("b")] public bool B { get; set; }
		[CommandLine("c")] public string C { get; set; }
		[CommandLine("d", DisplayName = "Count", Description = "How many.")] public int D { get; set; }
		[CommandLine("e")] public Mode E { get; set; }
		[CommandLine("path")] public string Path { get; set; }
		/// <summary>
		/// Install lists d as a dependency, so /install fails on its own and passes once /d is also
		/// given.
		/// </summary>
		[CommandLine("install", Dependencies = new[] { "d" })] public bool Install { get; set; }
		/// <summary>
		/// Quiet's DefaultValue fills the property when its switch is absent from the command line.
		/// </summary>
		[CommandLine("quiet", DefaultValue = true)] public bool Quiet { get; set; }

		public Collection<CommandUsage> GetExampleUsage()
		{
			return new Collection<CommandUsage> { new CommandUsage("Run", "/a /d=2"), new CommandUsage("Run slowly:", "/e:slow") };
		}
	}

	[TestFixture]
	public class CommandLineParserTests
	{
		private static CommandLineParser Parser(Args owner, params string[] args)
		{
			CommandLineParser parser = new CommandLineParser(args);
			parser.RegisterOwner(owner);
			return parser;
		}

		[Test]
		public void SwitchesAndValuesFillTheOwner()
		{
			Args owner = new Args();
			// Covers each prefix and separator form: -, -- and / with = or :. It also has a bare
			// /c on a string property, and a value in single quotes that keeps its space once the
			// quotes are stripped.
			CommandLineParser parser = Parser(owner, "-a", "--b", "/c", "-d=12", "/e:Slow", "/path:'C:\\x y'");
			Assert.AreEqual(ParseStatus.Successful, parser.Parse());
			Assert.IsTrue(owner.A);
			Assert.IsTrue(owner.B);
			Assert.AreEqual("true", owner.C);
			Assert.AreEqual(12, owner.D);
			Assert.AreEqual(Mode.Slow, owner.E);
			Assert.AreEqual("C:\\x y", owner.Path);
			Assert.IsTrue(owner.Quiet, "absent argument takes its DefaultValue");
			// The indexer is keyed by property name, and it returns null for install, which was
			// not on the command line.
			Assert.AreEqual(12, parser["D"]);
			Assert.IsNull(parser["install"]);
		}

		[Test]
		public void BareValueIsRejected()
		{
			CommandLineParser parser = Parser(new Args(), "-a", "value");
			Assert.AreEqual(ParseStatus.InvalidArgSyntax, parser.Parse());
			// The message names the argument that broke the syntax.
			StringAssert.Contains("value", parser.ThrownExceptionMessage);
		}

		[Test]
		public void EmptyArgumentIsRejected()
		{
			Assert.AreEqual(ParseStatus.InvalidArgSyntax, Parser(new Args(), "-a", "").Parse());
		}

		[Test]
		public void UnknownBadValueAndMissingDependencyAreRejected()
		{
			Assert.AreEqual(ParseStatus.UnrecognizedParameter, Parser(new Args(), "/zzz").Parse());
			// "many" can't be converted to D's int type, which gives a conversion status rather
			// than a syntax one.
			Assert.AreEqual(ParseStatus.ValueConversion, Parser(new Args(), "/d:many").Parse());
			Assert.AreEqual(ParseStatus.Dependency, Parser(new Args(), "/install").Parse());
			Assert.AreEqual(ParseStatus.Successful, Parser(new Args(), "/install", "/d:1").Parse());
			Assert.AreEqual(ParseStatus.NoParseableContentRegistered, new CommandLineParser(new[] { "/a" }).Parse());
		}

		[Test]
		public void UsageListsArgumentsExamplesAndTheFailure()
		{
			CommandLineParser parser = Parser(new Args(), "oops");
			parser.Parse();
			string usage = parser.GetUsageMessage(CommandLineParser.UsageStyle.Window, "Tool");
			StringAssert.StartsWith("Tool", usage);
			StringAssert.Contains("'oops'", usage);
			// DisplayName replaces the switch name in the listing, and the description follows on
			// the next line; the failing 'oops' is quoted.
			StringAssert.Contains("/Count" + System.Environment.NewLine + "How many.", usage);
			StringAssert.Contains("/a" + System.Environment.NewLine + "Flag a.", usage);
			// Examples are padded to one column. "Run" has 3 characters and gets a colon plus 9
			// spaces; "Run slowly:" has 11 and gets 1. Each gap is 12 minus the description's
			// given length.
			StringAssert.Contains("Run:" + new string(' ', 9) + "/a /d=2", usage);
			StringAssert.Contains("Run slowly:" + new string(' ', 1) + "/e:slow", usage);
		}
	}
}
