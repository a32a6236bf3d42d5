using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using NUnit.Framework;
using Sage.GeneratedORM.Replicator;
using Sage.JalroBex.Replicator;

namespace JalroBex.Tests
{
	/// <summary>
	/// A company data file changes: the file monitor notices it, its change goes into the company's
	/// Redis queue, and the consumer takes it off toward replication. The program's classes run in
	/// an application domain based at bin/ with JalroBex.exe's own config (its redisPort set to this
	/// test's redis-server), so they and their package assemblies load from bin/ as when JalroBex.exe
	/// starts there. The producer's look-up of the file's company database needs SQL Server's
	/// configuration database, so the test queues the change itself, as ChangeInserter does after
	/// that look-up.
	/// </summary>
	[TestFixture]
	public class ChangeQueueTests
	{
		private const int RedisPort = 6391;
		private static readonly string BinFolder = Path.GetFullPath(Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../../bin"));
		private Process _redis;
		private string _folder;
		private AppDomain _bin;
		private ChangeQueueRun _run;

		[OneTimeSetUp]
		public void StartRedis()
		{
			_redis = Process.Start(new ProcessStartInfo("redis-server", $"--port {RedisPort} --bind 127.0.0.1 --save \"\" --appendonly no")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
			});
			for (int i = 0; i < 50; i++)
			{
				try
				{
					using (new TcpClient("127.0.0.1", RedisPort))
						break;
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
			_folder = Path.Combine(Path.GetTempPath(), "JBX" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(_folder);
			System.Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _folder);
			// Mono's native file watcher reports nothing on these machines; its managed one polls.
			System.Environment.SetEnvironmentVariable("MONO_MANAGED_WATCHER", "1");

			XDocument config = XDocument.Load(Path.Combine(BinFolder, "JalroBex.exe.config"));
			config.Descendants("add").Single(a => (string)a.Attribute("key") == "redisPort").SetAttributeValue("value", RedisPort);
			string configFile = Path.Combine(_folder, "JalroBex.exe.config");
			config.Save(configFile);
			_bin = AppDomain.CreateDomain("bin", null, new AppDomainSetup { ApplicationBase = BinFolder, ConfigurationFile = configFile });
			_run = (ChangeQueueRun)_bin.CreateInstanceFromAndUnwrap(typeof(ChangeQueueRun).Assembly.Location, typeof(ChangeQueueRun).FullName);
		}

		[OneTimeTearDown]
		public void StopRedis()
		{
			_run.Stop();
			_redis.Kill();
			_redis.WaitForExit();
			_redis.Dispose();
			Directory.Delete(_folder, true);
		}

		[Test]
		public void AChangedDataFileIsQueuedInRedisAndTakenByTheConsumer()
		{
			string company = Path.Combine(_folder, "Company");
			Directory.CreateDirectory(company);
			string file = Path.Combine(company, "GLM_MASTER__ACCOUNT.mkd");

			string[] seen = _run.ChangeAndConsume(company, file);

			StringAssert.StartsWith(BinFolder, seen[0], "JalroBex.exe did not load from bin/");
			StringAssert.StartsWith(BinFolder, seen[1], "StackExchange.Redis did not load from bin/");
			Assert.AreEqual(Sage.IO.File.ShortName(file), seen[2], "the file monitor saw no change");
			Assert.AreEqual(seen[2], seen[3], "the consumer took nothing off the queue");
			Assert.AreEqual("Modified", seen[4]);
			Assert.IsNull(seen[5]);
		}
	}

	/// <summary>The test's steps, run in the application domain based at bin/.</summary>
	public class ChangeQueueRun : MarshalByRefObject
	{
		/// <summary>
		/// Starts the file monitor on the company folder, writes the file, queues the change the
		/// monitor saw in the company's Redis queue and starts the consumer. Answers where JalroBex.exe
		/// and StackExchange.Redis loaded from, the file name the monitor saw, and the file name, type
		/// and row id of the request that the consumer took off (nulls for what didn't come).
		/// </summary>
		public string[] ChangeAndConsume(string company, string file)
		{
			var seen = new string[6];
			seen[0] = typeof(Program).Assembly.Location;
			seen[1] = typeof(StackExchange.Redis.ConnectionMultiplexer).Assembly.Location;

			MKDFileMonitor.Start(new Database_Setting { DatabaseName = "Co1", PervasiveDataFolder = company });
			Thread.Sleep(2000); // the watchers start on their own threads
			File.WriteAllText(file, "changed");
			PervasiveDataFileChange change;
			if (!Program.PervasiveFileChangeQueue.TryTake(out change, 10000))
				return seen;
			seen[2] = change.Filename;

			using (IQueue<ChangeQueue> queue = new QueueFactory().CreateQueue<ChangeQueue>("ChangeQueueCO1"))
			{
				queue.Purge();
				queue.Enqueue(new ChangeQueue { Filename = change.Filename, When = change.When, Type = change.Type.ToString() });
			}

			Scheduler.StartChangeQueueConsumer(null, "Co1");
			ChangeQueue request;
			if (Scheduler.ChangeQueue.TryTake(out request, 15000))
			{
				seen[3] = request.Filename;
				seen[4] = request.Type;
				seen[5] = request.RowId?.ToString();
			}
			return seen;
		}

		public void Stop()
		{
			Program.exitSystem = true;
		}
	}
}
