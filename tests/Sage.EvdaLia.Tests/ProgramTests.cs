/*
 * Tests the console program's CSV writer and its argument and connection handling by capturing
 * everything written to Console.Out. The private CSV method is reached by reflection and fed an
 * in-memory IReader. Main is run with a required value missing, and with a server at localhost
 * port 1 where no server is expected to answer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using NUnit.Framework;
using Sage.PersistentStorage.Interfaces;

namespace Sage.EvdaLia.Tests
{
	[TestFixture]
	public class ProgramTests
	{
		private TextWriter _out;

		[SetUp]
		public void SetUp()
		{
			// Run swaps Console.Out for a StringWriter, so the original writer is saved here and
			// put back in TearDown for later tests.
			_out = Console.Out;
		}

		[TearDown]
		public void TearDown()
		{
			Console.SetOut(_out);
		}

		/// <summary>
		/// Captures the console output of action and returns it as one string. The writer is
		/// restored by TearDown, so it is restored even when action throws.
		/// </summary>
		private static string Run(Action action)
		{
			StringWriter writer = new StringWriter();
			Console.SetOut(writer);
			action();
			return writer.ToString();
		}

		/// <summary>A result set held in memory, to feed the program's CSV writer.</summary>
		private class TableReader : IReader
		{
			private readonly string[] _columns;
			private readonly List<object[]> _rows;
			/// <summary>
			/// Starting at -1 makes the first Read move to row 0, and Read returns false once past
			/// the last row. GetValue indexes the current row, so it needs a prior Read that
			/// returned true.
			/// </summary>
			private int _row = -1;

			public TableReader(string[] columns, params object[][] rows)
			{
				_columns = columns;
				_rows = new List<object[]>(rows);
			}

			public int FieldCount { get { return _columns.Length; } }
			public string ColumnName(int index) { return _columns[index]; }
			public bool Read() { return ++_row < _rows.Count; }
			public object GetValue(int index) { return _rows[_row][index]; }
		}

		private static string PrintCsv(IReader reader)
		{
			// PrintCsvTable is private and static, so it is found by name with NonPublic|Static
			// and invoked with a null target.
			MethodInfo print = typeof(Program).GetMethod("PrintCsvTable", BindingFlags.NonPublic | BindingFlags.Static);
			return Run(() => print.Invoke(null, new object[] { reader }));
		}

		[Test]
		public void CsvTable_HeaderThenOneLinePerRow_CommaValuesQuoted_NewLinesFlattened()
		{
			string output = PrintCsv(new TableReader(new[] { "a", "b" },
				new object[] { 1, "x,y" },
				new object[] { 2, "line1" + Environment.NewLine + "line2" }));

			string nl = Environment.NewLine;
			// Expected: the header a,b, then the comma-bearing value wrapped in quotes, then the
			// embedded line break turned into one space.
			Assert.AreEqual("a,b" + nl + "1,\"x,y\"" + nl + "2,line1 line2" + nl, output);
		}

		[Test]
		public void CsvTable_QuotesDoubled_LoneLineBreaksFlattened()
		{
			string output = PrintCsv(new TableReader(new[] { "a", "say \"b\"" },
				new object[] { "a,\"b\"", "x\ny\rz" }));

			string nl = Environment.NewLine;
			// A value with a quote is wrapped in quotes and its quotes are doubled, so say "b"
			// becomes "say ""b""". A lone \n and a lone \r each become one space, so x\ny\rz gives
			// x y z.
			Assert.AreEqual("a,\"say \"\"b\"\"\"" + nl + "\"a,\"\"b\"\"\",x y z" + nl, output);
		}

		[Test]
		public void MissingRequiredArguments_PrintsUsageAndNeverConnects()
		{
			// Only the server is given, so Main prints the missing-input message and stops before
			// connecting or throwing.
			string output = Run(() => Program.Main(new[] { "-S", "localhost,1" }));

			StringAssert.Contains("Input value is required.", output);
			StringAssert.DoesNotContain("Connected to", output);
			StringAssert.DoesNotContain("Exception", output);
		}

		[Test]
		public void UnreachableServer_PrintsTheErrorAndRestoresTheColour()
		{
			ConsoleColor before = Console.ForegroundColor;

			string output = Run(() => Program.Main(new[] { "-S", "localhost,1", "-d", "master", "-Q", "SELECT 1 AS a" }));

			StringAssert.Contains("SqlException", output);
			StringAssert.DoesNotContain("Connected to", output);
			// The colour is compared after the failure, so any colour change made for the error
			// message must already be undone.
			Assert.AreEqual(before, Console.ForegroundColor);
		}
	}
}
