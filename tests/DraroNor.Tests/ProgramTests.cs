/*
 * Runs DraroNor's entry point within this process on a worker task, handing it the client end of
 * an anonymous pipe, and reads what it writes back. One test reads the environment report as tag
 * and text pairs ending at tag -1. The other points the data folder at a temporary directory and
 * checks the security byte for both settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;
using NUnit.Framework;
using Sage.Configuration;

namespace DraroNor.Tests
{
	/// <summary>Plays the parent process: makes the anonymous pipe, hands DraroNor the client handle and reads.</summary>
	[TestFixture]
	public class ProgramTests
	{
		/// <summary>
		/// The read function runs on the calling thread while DraroNor writes from a worker; any
		/// extra arguments follow the pipe handle.
		/// </summary>
		private static T RunDraroNor<T>(Func<BinaryReader, T> read, params string[] extra)
		{
			using (var server = new AnonymousPipeServerStream(PipeDirection.In, HandleInheritability.Inheritable))
			{
				var args = new List<string> { server.GetClientHandleAsString() };
				args.AddRange(extra);
				// DraroNor is loaded by assembly name, and its entry point gets the argument array
				// as its single parameter.
				Task run = Task.Run(() => System.Reflection.Assembly.Load("DraroNor").EntryPoint.Invoke(null, new object[] { args.ToArray() }));
				using (var reader = new BinaryReader(server))
				{
					try
					{
						return read(reader);
					}
					finally
					{
						// A failure of DraroNor itself is reported before a short read.
						run.Wait();
					}
				}
			}
		}

		[Test]
		public void TheEnvironmentReportIsTaggedMessagesEndingWithEOF()
		{
			List<KeyValuePair<int, string>> messages = RunDraroNor(reader =>
			{
				var list = new List<KeyValuePair<int, string>>();
				int tag;
				// Each entry is an Int32 tag and a length-prefixed string; if the stream ends
				// before tag -1, ReadInt32 throws EndOfStreamException.
				while ((tag = reader.ReadInt32()) != -1)
				{
					list.Add(new KeyValuePair<int, string>(tag, reader.ReadString()));
				}
				return list;
			});

			Assert.That(messages.Count, Is.GreaterThan(20));
			Assert.That(messages.ConvertAll(m => m.Key), Is.All.InRange(0, 2));
			Assert.That(messages[0].Value, Does.StartWith("OS Name: "));
			Assert.That(messages.Exists(m => m.Key == 0 && m.Value == "Current Login account: " + Sage.Environment.User.Name()));
			Assert.That(messages.Exists(m => m.Value.StartsWith("System Total Physical Memory: ")));
			// The crash-dump state is one line, a Warning (1) when enabled, a Log line otherwise.
			int expected = Sage.Environment.Machine.IsCrashDumpEnabled() ? 1 : 0;
			Assert.That(messages.Exists(m => m.Key == expected && m.Value.StartsWith("Crash Dump")));
		}

		[Test]
		public void SecurityWritesOnlyTheEnforcementFlag()
		{
			string root = Path.Combine(Path.GetTempPath(), "DRN" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(root);
			// Set in this process, so DataRegistry here and DraroNor on its worker task both use
			// the temporary folder.
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", root);
			try
			{
				foreach (bool enabled in new[] { true, false })
				{
					DataRegistry.CreateKeyedValueSet(DataScope.Global, "Security", "Security").SetValue("Security", "Enabled", enabled ? "true" : "false");
					// ReadBytes returns fewer than 16 bytes when the pipe closes, so a one-byte
					// array shows that only the flag was written.
					byte[] written = RunDraroNor(reader => reader.ReadBytes(16), "Security");
					Assert.AreEqual(new[] { (byte)(enabled ? 1 : 0) }, written);
				}
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}
	}
}
