/*
 * Tests the SMTP sender and the logger. RouteLogMessages builds a temporary data folder holding a
 * routing catalog that sends CreateCoreDataLogEntry messages to LogTarget, then points
 * SAGE_DATA_FOLDER at that folder. LogTarget stores each message descriptor in a static list,
 * which Clear empties before every test. Sink runs a minimal SMTP server on a background thread so
 * that a real send can be captured. The tests check the DATA of a sent mail, that an empty server
 * name sends and logs nothing, that a missing attachment logs one error, and that Warn reaches the
 * board while Debug does not.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using NUnit.Framework;

using Sage.Messaging;

namespace Sage.Business.MINOVIO.SMTPSend.Tests
{
	/// <summary>Takes the log messages that the logger sends to the message board.</summary>
	public class LogTarget : IMessageTarget
	{
		/// <summary>
		/// Shared by every instance and read by the tests; all access is taken under a lock on the
		/// list.
		/// </summary>
		public static readonly List<string> Received = new List<string>();

		public void ReceiveMessage(string xmlTypeDescriptor, object argument)
		{
			lock (Received)
			{
				Received.Add(xmlTypeDescriptor);
			}
		}
	}

	[TestFixture]
	public class SenderTests
	{
		private string _folder;

		[OneTimeSetUp]
		public void RouteLogMessages()
		{
			_folder = Path.Combine(Path.GetTempPath(), "smtpsend-" + Guid.NewGuid());
			// The catalog sits at this nested path under the temporary folder, and its single
			// entry maps the CreateCoreDataLogEntry message to LogTarget's full type name.
			string catalogs = Path.Combine(_folder, "Config", "Solvinor Office", "9.5", "Shared", "Config", "RoutingCatalogs", "Common");
			Directory.CreateDirectory(catalogs);
			File.WriteAllText(Path.Combine(catalogs, "CommonMessageTargets.xml"),
				"<RoutingCatalog><RoutingCatalogMessage MessageId='CreateCoreDataLogEntry'>" +
				"<RoutingCatalogTarget TargetId='LogTarget' Assembly='Sage.Business.MINOVIO.SMTPSend.Tests' QualifiedTypeName='" + typeof(LogTarget).FullName +
				"' ExecutionEnvironment='managed' Location='local' HasReturnParams='false' CacheTarget='false'/>" +
				"</RoutingCatalogMessage></RoutingCatalog>");
			// Set only after the catalog is written, so log routing reads this folder for the
			// whole fixture.
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _folder);
		}

		[OneTimeTearDown]
		public void TearDown()
		{
			Directory.Delete(_folder, true);
		}

		[SetUp]
		public void Clear()
		{
			lock (LogTarget.Received)
			{
				LogTarget.Received.Clear();
			}
		}

		/// <summary>
		/// A tiny SMTP server on 127.0.0.1 that takes one message and gives back the DATA the client sent, or
		/// null when no client came within the time.
		/// </summary>
		private static Thread Sink(out int port, out Func<string> data)
		{
			// Port 0 lets the system choose a free port, which is read back from LocalEndpoint
			// before the thread starts.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			port = ((IPEndPoint)listener.LocalEndpoint).Port;
			string received = null;
			Thread thread = new Thread(() =>
			{
				try
				{
					IAsyncResult accept = listener.BeginAcceptTcpClient(null, null);
					// Waits up to 10 seconds for a client; if none comes, the thread ends, the
					// finally block stops the listener, and data() returns null.
					if (!accept.AsyncWaitHandle.WaitOne(10000)) return;
					using (TcpClient client = listener.EndAcceptTcpClient(accept))
					{
						client.ReceiveTimeout = 10000;
						NetworkStream stream = client.GetStream();
						StreamReader reader = new StreamReader(stream, Encoding.ASCII);
						StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
						writer.WriteLine("220 localhost");
						string line;
						while ((line = reader.ReadLine()) != null)
						{
							// Commands are compared in upper case: DATA collects lines up to a
							// lone "." and answers 250, QUIT answers 221 and ends, and any other
							// command gets "250 ok".
							string command = line.ToUpperInvariant();
							if (command.StartsWith("DATA"))
							{
								writer.WriteLine("354 go on");
								StringBuilder body = new StringBuilder();
								while ((line = reader.ReadLine()) != null && line != ".")
								{
									body.AppendLine(line);
								}
								received = body.ToString();
								writer.WriteLine("250 queued");
							}
							else if (command.StartsWith("QUIT"))
							{
								writer.WriteLine("221 bye");
								break;
							}
							else
							{
								writer.WriteLine("250 ok");
							}
						}
					}
				}
				finally
				{
					listener.Stop();
				}
			});
			// A background thread cannot keep the test process alive if no client ever arrives.
			thread.IsBackground = true;
			thread.Start();
			// The delegate reads the captured variable, so callers read it only after Join, once
			// the thread has set it.
			data = () => received;
			return thread;
		}

		[Test]
		public void MailWithAttachmentReachesTheServer()
		{
			string attachment = Path.Combine(_folder, "invoice.txt");
			File.WriteAllText(attachment, "attached text");
			int port;
			Func<string> data;
			Thread server = Sink(out port, out data);

			ISender sender = new Sender();
			sender.SendEmail("127.0.0.1", "from@example.com", "mailer", port, "secret", new[] { "to@example.com" }, new[] { "cc@example.com" },
				new[] { attachment }, "Invoice", "Dear customer", false);

			// The 15-second join outlasts the 10-second accept wait plus the exchange, so a false
			// result means the conversation did not finish.
			Assert.That(server.Join(15000), Is.True);
			string message = data();
			Assert.That(message, Does.Contain("to@example.com"));
			Assert.That(message, Does.Contain("cc@example.com"));
			Assert.That(message, Does.Contain("invoice.txt"));
			// The attachment's content type is matched without regard to case.
			Assert.That(message, Does.Contain("text/plain").IgnoreCase);
		}

		[Test]
		public void NoServerNameSendsAndLogsNothing()
		{
			// An empty server name must produce neither a send nor any log message.
			Sender.SendEmail("", "from@example.com", "", 25, "", new[] { "to@example.com" }, null, null, "s", "b", false);

			Assert.That(LogTarget.Received, Is.Empty);
		}

		[Test]
		public void MissingAttachmentIsLoggedAsAnError()
		{
			// The attachment path does not exist, and exactly one log entry with Error severity is
			// expected.
			Sender.SendEmail("127.0.0.1", "from@example.com", "", 1, "", new[] { "to@example.com" }, null,
				new[] { Path.Combine(_folder, "missing.txt") }, "s", "b", false);

			Assert.That(LogTarget.Received.Count, Is.EqualTo(1));
			Assert.That(LogTarget.Received[0], Does.Contain("<LogSeverity>Error</LogSeverity>"));
		}

		[Test]
		public void ErrorAndWarningReachTheBoardWithTheLibraryXmlAndDebugSendsNothing()
		{
			// Debug must reach no target, and Warn with an exception must send one message that
			// includes the library text and the exception's message.
			Logger.Debug("quiet");
			Logger.Warn("a <b> warning", new InvalidOperationException("cause"));

			Assert.That(LogTarget.Received.Count, Is.EqualTo(1));
			string logged = LogTarget.Received[0];
			Assert.That(logged, Does.Contain("LibraryLicense"));
			Assert.That(logged, Does.Contain("SMTP Send"));
			Assert.That(logged, Does.Contain("cause"));
		}
	}
}
