/*
 * Finds changed Pervasive data files by reading the MicroKernel trace log, and queues them on
 * Program.PervasiveFileChangeQueue. Start clears the trace file, enables tracing and launches a
 * helper process. It then runs two endless tasks linked by readLines. The reader tails the trace
 * file, adds each text line, and truncates the file when it goes idle or grows too large. The
 * parser takes lines, tracks which cursor ID was opened on which file, and queues the file when a
 * later entry for that cursor carries one of a set of opcodes.
 */
#region Using
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Sage.Diagnostics;
using Sage.GlobalSettings;
using Microsoft.Win32;
#endregion

namespace Sage.JalroBex.Replicator
{
	public static class PervasiveTraceLogMonitor
	{
		[DllImport("kernel32.dll", EntryPoint = "GetShortPathNameW", SetLastError = true, CharSet = CharSet.Unicode)]
		static extern int GetShortPathName(string pathName, StringBuilder shortName, int cbShortName);

		#region Members
		static string diagnosticLogFileNameCache = string.Empty;
		static object diagnosticLogFileNameCacheLock = new object();
		private static Dictionary<string, string> ShortPathCache = new Dictionary<string, string>();
		private static object ShortPathCacheLocker = new object();
		#endregion // Members

		#region Pervasive Diagnostic Log

		/// <summary>
		/// Reads the Trace File value from the 64-bit HKLM Settings key once and caches it. If
		/// reading throws, the ProgramData MKDE.TRA path is cached instead. If the key or value is
		/// simply absent, the cache stays empty, so the registry is read again on every call and
		/// the reader keeps waiting for a file.
		/// </summary>
		private static string DiagnosticLogFileName
		{
			get
			{
				lock (diagnosticLogFileNameCacheLock)
				{
					if (string.IsNullOrEmpty(diagnosticLogFileNameCache))
					{
						try
						{
							using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
							{
								using (RegistryKey settingsKey = key.OpenSubKey(@"SOFTWARE\Pervasive Software\MicroKernel Server Engine\Version 12\Settings"))
								{
									if (settingsKey != null)
									{
										object o2 = settingsKey.GetValue("Trace File");

										if (o2 != null)
										{
											if (o2 is string str)
											{
												diagnosticLogFileNameCache = str;
											}
										}
									}
								}
							}
						}
						catch (Exception ex)
						{
							Diagnostics.Log.Exception(ex);

							diagnosticLogFileNameCache = System.Environment.ExpandEnvironmentVariables(@"%ProgramData%\Actian\PSQL\Logs\MKDE.TRA");
						}
					}
					return diagnosticLogFileNameCache;
				}
			}
		}

		/// <summary>
		/// Unbounded queue of trace lines, filled by the reader task and drained only through
		/// GetLine in the parser task.
		/// </summary>
		public static readonly BlockingCollection<string> readLines = new BlockingCollection<string>();

		/// <summary>
		/// The trace file is emptied and tracing turned on before the helper process and either
		/// task start.
		/// </summary>
		public static void Start(string server)
		{
			string fileName = DiagnosticLogFileName;

			StartPervasiveTracing(fileName);
			StartJalroBexTerminationAction(server);

			Task.Run(() =>
			{
				int exceptionCount = 0;
				while (true)
				{
					try
					{
						Log.SetCurrentThreadName("Pervasive Trace Log Reader");

						Log.Information("Pervasive Trace Log Reader started.");

						string threadPriorityString = GlobalSettings.Application.GetSetting("TraceLogMonitor_ThreadPriority");
						ThreadPriority threadPriority = ThreadPriority.Normal;
						if (!Enum.TryParse<ThreadPriority>(threadPriorityString, out threadPriority))
						{
							threadPriority = ThreadPriority.Normal;
						}
						Thread.CurrentThread.Priority = threadPriority;

						fileName = DiagnosticLogFileName;


						// With no trace file, the task sleeps 5 s and restarts the outer loop,
						// which re-reads the settings and the file name.
						if (!File.Exists(fileName))
						{
							Thread.Sleep(5000);
							continue;
						}
						int LogClearOnIdelTime = 1000;

						var sTraceLogClearIdeTime = GlobalSettings.Application.GetSetting("TraceLogClearIdleTime");
						if (!string.IsNullOrEmpty(sTraceLogClearIdeTime))
						{
							if (!Int32.TryParse(sTraceLogClearIdeTime, out LogClearOnIdelTime))
							{
								LogClearOnIdelTime = 1000;
							}
						}

						int MaxLogFileGB = 5;

						var sTraceLogMaxLog = GlobalSettings.Application.GetSetting("TraceLogClearMaxSizeInGB");
						if (!string.IsNullOrEmpty(sTraceLogMaxLog))
						{
							if (!Int32.TryParse(sTraceLogMaxLog, out MaxLogFileGB))
							{
								MaxLogFileGB = 5;
							}
						}


						long position = 0;
						string line = string.Empty;
						int count = 0;

						Stopwatch sw = new Stopwatch();
						sw.Start();

						using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
						{
							// The size cap is in whole gigabytes: the default 5 gives 5 × 1024³ =
							// 5,368,709,120 bytes, and a longer file is emptied before any line is
							// read.
							if (fs.Length > ((long)MaxLogFileGB) * 1024L * 1024L * 1024L)
							{
								Diagnostics.Log.Information("The trace log file is larger than {0}GB.  Clear log without consuming any line", MaxLogFileGB);
								fs.Seek(0, SeekOrigin.Begin);
								fs.SetLength(0);

							}
							// The first pass queues lines until the stream position reaches one
							// megabyte before the end. Tailing then resumes 1024 bytes before
							// where that stream stopped, clamped at zero. For a 3 MB file, lines
							// are read until the stream passes the 2 MB mark. A file under 1 MB
							// gives a negative limit, so no lines are read here and tailing starts
							// at 0.
							long balance = fs.Length - (1024L * 1024L);
							if (fs.Length > balance)
							{
								using (StreamReader sr = new StreamReader(fs))
								{
									while (sr.BaseStream.Position < balance)
									{
										line = sr.ReadLine();
										readLines.Add(line);
										count++;
									}

									position = Math.Max(sr.BaseStream.Position - 1024, 0);
								}
							}
						}

						using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
						{
							fs.Seek(position, SeekOrigin.Begin);
							line = string.Empty;

							while (true)
							{
								int b = fs.ReadByte();

								// At end of file, once no line has been added for longer than
								// TraceLogClearIdleTime (default 1000 ms), the log is truncated so
								// it does not grow without bound. The stopwatch is reset by each
								// added line and by a truncation.
								if (b == -1)
								{
									// We're waiting around for new lines to show up.
									if (sw.ElapsedMilliseconds > LogClearOnIdelTime)
									{
										fs.Seek(0, SeekOrigin.Begin);
										fs.SetLength(0);
										line = string.Empty;
										sw.Restart();
									}
									Thread.Sleep(500);
								}
								else
								{
									// Both CR and LF end a line and empty lines are skipped, so a
									// CRLF pair yields one line. Each byte becomes one char by its
									// numeric value.
									switch (b)
									{
										case '\r':
										case '\n':
											if (!string.IsNullOrEmpty(line))
											{
												readLines.Add(line);
												line = string.Empty;
												sw.Restart();
											}
											break;

										default:
											line += ((char)b).ToString();
											break;
									}
								}
							}
						}
					}
					catch (Exception e)
					{
						// The pause cycles with the failure count: counts 1, 2, 3 and 4 give 2, 3,
						// 1 and 2 seconds.
						exceptionCount++;
						Log.Exception(e, "{0} threw an exception (count = {1}).", Thread.CurrentThread.Name, exceptionCount);
						Thread.Sleep(((exceptionCount % 3) + 1) * 1000);
					}
				}
			});

			// TraceLogMonitor_SleepTime is read once, before the parser starts. A value of -1
			// yields after each parsed entry, 0 or an unparsable value runs without pause, and a
			// positive value sleeps that many milliseconds.
			int sleepTime = 0;
			if (!int.TryParse(GlobalSettings.Application.GetSetting("TraceLogMonitor_SleepTime"), out sleepTime))
			{
				sleepTime = 0;
			}

			Task.Run(() =>
			{
				int exceptionCount = 0;
				while (true)
				{
					try
					{
						Log.SetCurrentThreadName("Pervasive Trace Log Parser");
						Log.Information("Pervasive Trace Log Parser started.");

						Thread.CurrentThread.Priority = ThreadPriority.AboveNormal;
						// The cursor map lives only inside this try block, so after an exception
						// the parser restarts with no known cursors.
						Dictionary<string, string> cursorsToFiles = new Dictionary<string, string>();
						while (true)
						{
							SearchBytes(cursorsToFiles);

							if (sleepTime == -1)
							{
								Thread.Yield();
							}
							else if (sleepTime != 0)
							{
								Thread.Sleep(sleepTime);
							}
						}
					}
					catch (Exception e)
					{
						exceptionCount++;
						Log.Exception(e, "{0} threw an exception (count = {1}).", Thread.CurrentThread.Name, exceptionCount);
						Thread.Sleep(((exceptionCount % 3) + 1) * 1000);
					}
				}
			});
		}

		/// <summary>
		/// Returns the bytes from offset to the length recorded in fileInfo. Nothing left, or a
		/// file that is gone, gives an empty array.
		/// </summary>
		private static byte[] GetBytes(string fileName, long offset, FileInfo fileInfo)
		{
			try
			{
				int c = (int)(fileInfo.Length - offset);
				if (c > 0)
				{
					byte[] bytes = new byte[c];

					using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					{
						fs.Position = offset;
						fs.Read(bytes, 0, c);
					}

					return bytes;
				}
				else
				{
					return new byte[0];
				}
			}
			catch (FileNotFoundException)
			{
				return new byte[0];
			}
		}


		/// <summary>
		/// Blocks on readLines until a line with the given prefix arrives; every other line taken
		/// while waiting is discarded.
		/// </summary>
		private static string GetLine(string startsWith)
		{
			string line;

			do
			{
				line = readLines.Take();
			} while (!line.StartsWith(startsWith));

			return line;
		}

		/// <summary>
		/// Handles one &lt;In&gt; entry. For opcode 0000, it takes the next File: line and resolves
		/// it to an absolute path; for .MKD, .DAT or .^ files, it reads the cursor ID from the next
		/// &lt;Out&gt; line and maps that cursor to the file. Opcode 0001 removes the cursor. For
		/// the other listed opcodes, the cursor's file is looked up, filtered and queued.
		/// </summary>
		private static void SearchBytes(Dictionary<string, string> cursorsToFiles)
		{
			string line = GetLine("<In>");

			if (line.Contains(" Opcode : 0000 "))
			{
				string file = GetLine("File:").Replace(@"File:       ", "").Trim(new char[] { '"' });

				if (!String.IsNullOrEmpty(file))
				{
					string fileName = Sage.Environment.FileShare.ConvertLocalFileSharePathToAbsolutePath(file, true);

					if (File.Exists(fileName))
					{
						string extension = Path.GetExtension(fileName).ToUpperInvariant();

						if ((extension.StartsWith(".^")) || (extension == ".MKD") || (extension == ".DAT"))
						{
							string line2 = GetLine("<Out>");

							if (line2.Contains(@"Crs ID : ") && line2.Length > 52)
							{
								// The ID is the ten characters that follow the nine-character
								// label Crs ID : on the line.
								string cursorId = line2.Substring(line2.IndexOf(@"Crs ID : ") + 9, 10);
								cursorsToFiles[cursorId] = fileName;
							}
						}
					}
				}
			}
			else if (line.Contains(" Opcode : 0001 "))
			{
				if (line.Contains(@"Crs ID : ") && line.Length > 52)
				{
					string cursorId = line.Substring(line.IndexOf(@"Crs ID : ") + 9, 10);
					cursorsToFiles.Remove(cursorId);
				}
			}
			else if (line.Contains(" Opcode : 0002") || line.Contains(" Opcode : 0040") || line.Contains(" Opcode : 0028") || line.Contains(" Opcode : 0003") || line.Contains(" Opcode : 0053") || line.Contains(" Opcode : 0035") || line.Contains(" Opcode : 0004"))
			{
				if (line.Contains(@"Crs ID : ") && line.Length > 52)
				{
					string cursorId = line.Substring(line.IndexOf(@"Crs ID : ") + 9, 10);
					string fileName = null;

					if (cursorsToFiles.TryGetValue(cursorId, out fileName) && File.Exists(fileName))
					{
						string extension = Path.GetExtension(fileName).ToUpperInvariant();

						if ((extension.StartsWith(".^")) || (extension == ".MKD") || (extension == ".DAT"))
						{
							// A segment file is reported as its base .MKD if one exists, otherwise
							// its .DAT. With neither, the segment name itself is filtered and
							// queued.
							if (extension.StartsWith(".^"))
							{
								string baseName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName));

								if (File.Exists(baseName + ".MKD"))
								{
									fileName = baseName + ".MKD";
								}
								else if (File.Exists(baseName + ".DAT"))
								{
									fileName = baseName + ".DAT";
								}
							}

							if (MKDFileMonitor.ShouldFileBeEnqueued(fileName))
							{
								Diagnostics.Log.Information("Change detected by Trace Log Monitor in {0}", fileName);

								string shortName = ShortPath(fileName);
								Program.PervasiveFileChangeQueue.Add(new PervasiveDataFileChange(shortName, PervasiveDataFileChange.ChangeType.Modified));
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// Converts through GetShortPathName with a 260-character buffer, uppercases the result and
		/// caches it per exact long path under a lock.
		/// </summary>
		private static string ShortPath(string longpath)
		{
			lock (ShortPathCacheLocker)
			{
				string shortName = longpath;
				if (!ShortPathCache.TryGetValue(longpath, out shortName))
				{
					StringBuilder shortPath = new StringBuilder(260);
					GetShortPathName(longpath, shortPath, 260);
					shortName = shortPath.ToString().ToUpperInvariant();
					ShortPathCache.Add(longpath, shortName);
				}
				return shortName;
			}
		}
		/// <summary>
		/// Empties an existing trace file, ignoring an IOException, and then enables the engine's
		/// trace log whether or not clearing worked.
		/// </summary>
		private static void StartPervasiveTracing(string fileName)
		{
			if (File.Exists(fileName))
			{
				try
				{
					using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
					{
						fs.SetLength(0);
					}
				}
				catch (IOException)
				{
				}
			}

			Sage.Pervasive.Command.EnableTraceLog();
		}

		/// <summary>
		/// Starts another copy of the current executable, taken from the first command-line
		/// argument, with the termination_action verb and the quoted server name. The process is
		/// not waited for.
		/// </summary>
		private static void StartJalroBexTerminationAction(string server)
		{
			var startInfo = new ProcessStartInfo()
			{
				FileName = System.Environment.GetCommandLineArgs()[0],
				Arguments = string.Format("termination_action -S \"{0}\"", server),
				CreateNoWindow = true,
				UseShellExecute = false,
				WindowStyle = ProcessWindowStyle.Hidden
			};

			Process.Start(startInfo);
		}
		#endregion
	}
}
