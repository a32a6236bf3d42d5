using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using NUnit.Framework;
using Sage.GeneratedORM.Replicator;
using Sage.JalroBex.Replicator;

namespace JalroBex.Tests
{
	/// <summary>
	/// A company data file changes: the file monitor notices it, its change goes into the company's
	/// Redis queue, and the consumer takes it off toward replication. The producer's look-up of the
	/// file's company database needs SQL Server's configuration database, so the test queues the
	/// change itself, as ChangeInserter does after that look-up.
	/// </summary>
	[TestFixture]
	public class ChangeQueueTests
	{
		private const int RedisPort = 6391; // redisPort in App.config
		private Process _redis;
		private string _folder;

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
		}

		[OneTimeTearDown]
		public void StopRedis()
		{
			Program.exitSystem = true;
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
			var setting = new Database_Setting { DatabaseName = "Co1", PervasiveDataFolder = company };

			MKDFileMonitor.Start(setting);
			Thread.Sleep(2000); // the watchers start on their own threads
			string file = Path.Combine(company, "GLM_MASTER__ACCOUNT.mkd");
			File.WriteAllText(file, "changed");

			PervasiveDataFileChange change;
			Assert.IsTrue(Program.PervasiveFileChangeQueue.TryTake(out change, 10000), "the file monitor saw no change");
			Assert.AreEqual(Sage.IO.File.ShortName(file), change.Filename);

			using (IQueue<ChangeQueue> queue = new QueueFactory().CreateQueue<ChangeQueue>("ChangeQueueCO1"))
			{
				queue.Purge();
				queue.Enqueue(new ChangeQueue { Filename = change.Filename, When = change.When, Type = change.Type.ToString() });
			}

			Scheduler.StartChangeQueueConsumer(null, "Co1");
			ChangeQueue request;
			Assert.IsTrue(Scheduler.ChangeQueue.TryTake(out request, 15000), "the consumer took nothing off the queue");
			Assert.AreEqual(change.Filename, request.Filename);
			Assert.AreEqual("Modified", request.Type);
			Assert.IsNull(request.RowId);
		}
	}
}
