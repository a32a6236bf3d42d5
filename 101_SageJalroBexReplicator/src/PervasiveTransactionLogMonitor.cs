/*
 * Polls the Pervasive transaction log directory and queues every data file whose path appears in
 * the active log segment. LAST_SEG.LOG names the current segment. Each pass reads that whole
 * segment, but scans only the bytes past those read on the previous pass, looking for NUL-prefixed
 * paths ending in .MKD, .DAT or a .^ segment extension. State for the last segment is kept between
 * passes, so a grown segment is scanned from where the last pass stopped. Files already found in a
 * segment are queued again when a scan finds nothing new.
 */
#region Using
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Compression;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using Sage.Diagnostics;
using Sage.GlobalSettings;
#endregion

namespace Sage.JalroBex.Replicator
{
	public static class PervasiveTransactionLogMonitor
	{
		#region Members
		/// <summary>
		/// Counts queued log paths across all scans; it is only incremented.
		/// </summary>
		static int rowCount = 0;
		#endregion // Members

		#region Pervasive Transaction Log

		static string transactionLogDirectoryCache = string.Empty;
		static object transactionLogDirectoryCacheLock = new object();

		public static void Start()
		{
			Task.Run(() =>
			{
				Diagnostics.Log.SetCurrentThreadName("Pervasive Transaction Log Monitor");
				Diagnostics.Log.Information("Pervasive Transaction Log Monitor Started");

				int sleepTime = 0;
				if (!int.TryParse(GlobalSettings.Application.GetSetting("TransactionLogMonitor_SleepTime"), out sleepTime))
				{
					sleepTime = 0;
				}

				string threadPriorityString = GlobalSettings.Application.GetSetting("TransactionLogMonitor_ThreadPriority");
				ThreadPriority threadPriority = ThreadPriority.AboveNormal;
				if (!Enum.TryParse<ThreadPriority>(threadPriorityString, out threadPriority))
				{
					threadPriority = ThreadPriority.AboveNormal;
				}
				Thread.CurrentThread.Priority = threadPriority;

				// The per-segment state is declared inside the try block. After a logged
				// exception, or when LAST_SEG.LOG is absent, the next outer pass therefore starts
				// with no history.
				while (true)
				{
					try
					{
						string prevFile = string.Empty;
						DateTime prevLastWriteTime = DateTime.MinValue;
						int prevFileBytesRead = 0;
						long prevFileLength = 0;
						List<string> LastMKDFile = new List<string>();
						string LastLSNFile = Path.Combine(TransactionLogDirectory, "LAST_SEG.LOG");

						if (File.Exists(LastLSNFile))
						{
							while (true)
							{
								// Sleep time setting: -1 yields the thread, 0 does not sleep, a positive value sleeps that many milliseconds.
								if (sleepTime == -1)
								{
									Thread.Yield();
								}
								else if (sleepTime != 0)
								{
									Thread.Sleep(sleepTime);
								}

								// The buffer already ends in .LOG, so the eight bytes read from
								// LAST_SEG.LOG become the stem of the current segment's file name.
								byte[] LSNBytes = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0, (byte)'.', (byte)'L', (byte)'O', (byte)'G' };
								using (FileStream fs = new FileStream(LastLSNFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
								{
									fs.Read(LSNBytes, 0, 8);
								}
								string currentLogFile = Path.Combine(TransactionLogDirectory, Encoding.ASCII.GetString(LSNBytes));

								// Check the previous log file for more modifications before consuming the new log.
								if (!prevFile.Equals(currentLogFile, StringComparison.OrdinalIgnoreCase) && File.Exists(prevFile))
								{
									FileInfo prevFileInfo = new FileInfo(prevFile);

									if (prevFileInfo.LastWriteTimeUtc > prevLastWriteTime || prevFileInfo.Length > prevFileLength)
									{
										byte[] bytes = GetBytes(prevFile, prevFileInfo);

										if (bytes.Length > 0 && bytes.Length > prevFileBytesRead)
										{
											SearchBytes(bytes, prevFileBytesRead, LastMKDFile);
										}
									}
								}

								if (File.Exists(currentLogFile))
								{
									FileInfo fileInfo = new FileInfo(currentLogFile);

									// A creation time after the last seen write, or a different
									// segment name, marks a new segment, so the offsets restart from zero.
									if (fileInfo.CreationTimeUtc > prevLastWriteTime || !prevFile.Equals(currentLogFile, StringComparison.OrdinalIgnoreCase))
									{
										// Reset the counters because it is a new file.
										prevFile = string.Empty;
										prevLastWriteTime = DateTime.MinValue;
										prevFileBytesRead = 0;
										prevFileLength = 0;
										LastMKDFile.Clear();
									}

									if (prevFile.Equals(currentLogFile, StringComparison.OrdinalIgnoreCase) && fileInfo.LastWriteTimeUtc <= prevLastWriteTime && fileInfo.Length <= prevFileLength)
									{
										// LAST_SEG.LOG exists, and the same MKDE.00X log file, but which has not been modified, so we take a quick nap.
										continue;
									}

									// The whole segment is re-read on each pass, and
									// prevFileBytesRead marks where the new part begins. If 4,096
									// bytes were read last pass and the file now holds 4,600,
									// bytes 4,096 to 4,599 are scanned.
									byte[] bytes = GetBytes(currentLogFile, fileInfo);

									if (bytes.Length > 0)
									{
										if (bytes.Length > prevFileBytesRead)
										{
											SearchBytes(bytes, prevFileBytesRead, LastMKDFile);
										}

										prevFile = currentLogFile;
										prevLastWriteTime = fileInfo.LastWriteTimeUtc;
										prevFileBytesRead = bytes.Length;
										prevFileLength = fileInfo.Length;
									}
									else
									{
										// An empty segment clears the state, so the next pass
										// scans it from offset zero.
										prevFile = string.Empty;
										prevLastWriteTime = DateTime.MinValue;
										prevFileBytesRead = 0;
										prevFileLength = 0;
									}
								}
								else
								{
									prevFile = string.Empty;
									prevLastWriteTime = DateTime.MinValue;
									prevFileBytesRead = 0;
									prevFileLength = 0;
								}
							}
						}
					}
					catch (Exception ex)
					{
						Diagnostics.Log.Exception(ex);
					}
				}
			});
		}

		/// <summary>
		/// Reads the Transaction Log Directory value from the 64-bit HKLM Settings key once and
		/// caches it. When the value is missing or reading throws, the ProgramData Transaction Logs
		/// folder is cached, so this property never returns empty.
		/// </summary>
		private static string TransactionLogDirectory
		{
			get
			{
				lock (transactionLogDirectoryCacheLock)
				{
					if (string.IsNullOrEmpty(transactionLogDirectoryCache))
					{
						try
						{
							using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
							{
								using (RegistryKey settingsKey = key.OpenSubKey(@"SOFTWARE\Pervasive Software\MicroKernel Server Engine\Version 12\Settings"))
								{
									if (settingsKey != null)
									{
										object o2 = settingsKey.GetValue("Transaction Log Directory");

										if (o2 != null)
										{
											if (o2 is string str)
											{
												transactionLogDirectoryCache = str;
											}
										}
									}
								}
							}
						}
						catch (Exception ex)
						{
							Diagnostics.Log.Exception(ex);
						}

						if (string.IsNullOrEmpty(transactionLogDirectoryCache))
						{
							transactionLogDirectoryCache = System.Environment.ExpandEnvironmentVariables(@"%ProgramData%\Actian\PSQL\Transaction Logs");
						}
					}
					return transactionLogDirectoryCache;
				}
			}
		}

		/// <summary>
		/// Scans from startPosition, resetting an out-of-range start to zero. A NUL byte starts a
		/// new candidate path, and the following non-NUL bytes are appended to it. Whenever the
		/// last four bytes are a dot followed by MKD, DAT, or ^ and two digits (letters compared
		/// case-insensitively), the buffered text is tested as a path. An existing file is queued
		/// and remembered, and buffering stops until the next NUL.
		/// </summary>
		private static void SearchBytes(byte[] bytes, int startPosition, List<string> lastMKDFile)
		{
			if (startPosition > bytes.Length)
			{
				startPosition = 0;
			}
			string line = string.Empty;
			bool startsWithNull = false;
			bool foundMKDFile = false;

			for (int i = startPosition; i < bytes.Length; i++)
			{
				byte b = bytes[i];

				// Is this a line begin character?
				if (b == 0)
				{
					// A log line of interest may be beginning.
					startsWithNull = true;
					line = string.Empty;
				}
				else
				{
					// We have a valid character sequence in the log that may be of interest, so start buffering it.
					if (startsWithNull)
					{
						line += ((char)b).ToString();
					}

					// Requiring i of at least 4 keeps the look-back to bytes[i - 3] inside the
					// array.
					if (i >= 4)
					{
						byte b0 = bytes[i - 3];
						char b1 = char.ToUpperInvariant((char)bytes[i - 2]);
						char b2 = char.ToUpperInvariant((char)bytes[i - 1]);
						char b3 = char.ToUpperInvariant((char)bytes[i]);

						// Did this transaction come from a .MKD, .DAT or segment file.
						if (b0 == '.' && b1 == 'M' && b2 == 'K' && b3 == 'D' || (b0 == '.' && b1 == '^' && (b2 >= '0' && b2 <= '9') && (b3 >= '0' && b3 <= '9') || (b0 == '.' && b1 == 'D' && b2 == 'A' && b3 == 'T')))
						{
							// A suffix match whose buffered text is not an existing file leaves
							// buffering on, so a longer path containing that suffix can still
							// match later.
							if (File.Exists(line))
							{
								Program.PervasiveFileChangeQueue.Add(new PervasiveDataFileChange(line, PervasiveDataFileChange.ChangeType.Modified));
								if (!lastMKDFile.Contains(line))
								{
									lastMKDFile.Add(line);
								}

								rowCount++;
								line = string.Empty;
								startsWithNull = false;
								foundMKDFile = true;
							}
						}
					}
				}
			}

			// When a scan finds no path, every file already found in this segment is queued again
			// and logged.
			if (startPosition > bytes.Length || !foundMKDFile)
			{
				// We were unable to read the TRNLOG to its end, so simply update all files from the last known point.
				foreach (string file in lastMKDFile)
				{
					Program.PervasiveFileChangeQueue.Add(new PervasiveDataFileChange(file, PervasiveDataFileChange.ChangeType.Modified));
					Diagnostics.Log.Information("Change detected by Transaction Log Monitor in {0}", file);
				}
			}
		}

		/// <summary>
		/// Reads the whole file from its start, using the length captured in fileInfo. It opens
		/// with ReadWrite sharing so other writers are not blocked. A missing or empty file gives
		/// an empty array.
		/// </summary>
		private static byte[] GetBytes(string fileName, FileInfo fileInfo)
		{
			try
			{
				if (File.Exists(fileName))
				{
					int c = (int)fileInfo.Length;
					if (c > 0)
					{
						byte[] bytes = new byte[c];

						using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						{
							fs.Read(bytes, 0, c);
						}

						return bytes;
					}
					else
					{
						return new byte[0];
					}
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
		#endregion
	}
}
