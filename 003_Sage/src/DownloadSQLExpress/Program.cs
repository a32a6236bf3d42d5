/*
 * A command-line downloader that picks a SQL Server Express installer by version and architecture,
 * downloads it into a folder, and checks it before reporting it ready. Main validates the
 * arguments and looks up the installer. It then keeps an existing file that passes VerifyDownload,
 * or deletes it and downloads again. Before downloading, AvailableSpace creates a .tmp reserve
 * file the size of the installer. That reserve shrinks as WebClient reports bytes received, and it
 * is removed when the download ends or the console cancel key is pressed. The main thread blocks
 * on the finished semaphore until the completion handler releases it, and drawing from both
 * threads goes through ShowStatus under FormatLocker.
 */
using Microsoft.Win32;
using Sage.Diagnostics;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Timers;

namespace DownloadSQLExpress
{
    public class Program
    {
        /// <summary>
        /// Path of the reserve file, empty until CreateReserveFile sets it. The reserve methods
        /// also lock on this field.
        /// </summary>
        private static string reserveFile = "";

        /// <summary>
        /// Set just before DownloadFileAsync. The rate, time-left and total-seconds figures are all
        /// measured from it.
        /// </summary>
        private static DateTime downloadStart;
        /// <summary>
        /// The error a download ended with; DownloadFile throws it on the main thread, where Main
        /// catches it.
        /// </summary>
        private static Exception downloadError;

        /// <summary>
        /// Spinner index into progress. Tick takes it modulo the array length, so it cycles through
        /// the four characters.
        /// </summary>
        private static int progressPosition = 0;
        private static char[] progress = { '|', '/', '-', '\\' };

        /// <summary>
        /// Time of the last progress redraw; progress events redraw at most every 500 ms.
        /// </summary>
        private static DateTime lastUpdate = DateTime.UtcNow;
        /// <summary>
        /// Filled only by progress events, so it stays 0 when an existing file is reused, and Main
        /// then skips the summary.
        /// </summary>
        private static long totalBytes = 0;
        private static double totalSeconds = 0;

        /// <summary>
        /// ShowHeader writes only when the percentage text or the usable width differs from these
        /// values. Because the width starts at 0, the first call draws the full header.
        /// </summary>
        private static string lastPercentage = string.Empty;
        private static int lastWindowWidth = 0;
        /// <summary>
        /// Rate from the previous header update, compared with the new rate to pick the trend
        /// arrow. A value of 0 means there is nothing to compare yet.
        /// </summary>
        private static double lastBytesPerSecond = 0;

        /// <summary>
        /// Title that ShowStatus prefixes with the percentage and that Main writes back in finally.
        /// </summary>
        private static string ConsoleTitle = string.Empty;
        /// <summary>
        /// Starts at 0 with a maximum of 1. DownloadFile blocks on it, and
        /// client_DownloadFileCompleted releases it once per download.
        /// </summary>
        private static Semaphore finished = new Semaphore(0, 1);
        /// <summary>
        /// Console rows fixed when the download starts; the header and the status line are redrawn
        /// in place on these rows.
        /// </summary>
        private static int HeaderLine = 0;
        private static int StatusLine = 0;
        private static object FormatLocker = new object();
        /// <summary>
        /// Below this usable width, the progress bar and the centered "Progress:" text are left
        /// out.
        /// </summary>
        private static int MinimumConsoleWidth = 45;
        /// <summary>
        /// Rate change, in percent, that must be exceeded before ShowHeader shows an up or down
        /// arrow.
        /// </summary>
        private static double PrecentChangeThreshold = 2.5;

        public static int Main(string[] args)
        {
            // Starts at -1 so that every early return, failed check or caught exception exits with
            // -1. Only the usage text and a verified file set 0.
            Environment.ExitCode = -1;

            try
            {
                Console.CancelKeyPress += Console_CancelKeyPress;
                Console.CursorVisible = false;
                ConsoleTitle = Console.Title;

                string version = string.Empty;

                if (args.Length > 0)
                {
                    // Uppercased before any lookup, so only the upper-case form of the typed
                    // version is compared.
                    version = args[0].ToUpper();
                }

                string bits = (Environment.Is64BitOperatingSystem) ? "64" : "32";

                if (args.Length > 1)
                {
                    bits = args[1];
                }

                // Default destination is a per-version, per-architecture folder under the path
                // from GetCurrentUserDownloadFolderPath, for example ...\SQL Server Express
                // Installers\2014\64.
                string directory = Path.Combine(GetCurrentUserDownloadFolderPath(), "SQL Server Express Installers", version, bits);

                // Usage is printed, with exit code 0, when the version is missing or when either
                // value is not in the installer lists.
                if (args.Length < 1 || !SQLInstaller.AvailableVersions().Contains(version) || !SQLInstaller.AvailableBits().Contains(bits))
                {
                    Console.WriteLine();
                    Console.WriteLine(@"Usage: DownloadSQLExpress.exe Version [Architecture] [""directory""]");
                    Console.WriteLine(@"       where...");
                    Console.WriteLine(@"          Version is one of ""{0}""", string.Join(@""", """, SQLInstaller.AvailableVersions().ToArray()));
                    Console.WriteLine(@"          Architecture is one of ""{0}""", string.Join(@""", """, SQLInstaller.AvailableBits().ToArray()));
                    Console.WriteLine(@"              If Architecture is not specified, the OS architecture ({0}) will be used.", bits);
                    Console.WriteLine(@"          Directory is valid directory.");
                    Console.WriteLine(@"             If a directory is not specified, ""{0}"" will be used.", directory);
                    Console.WriteLine(@"             If the specified directory does not exist, it will be created.");
                    Console.WriteLine();
                    Console.WriteLine(@"       Examples: DownloadSQLExpress.exe 2008R2 32 ""C:\Installers""");
                    Console.WriteLine(@"                 DownloadSQLExpress.exe 2014");
                    Environment.ExitCode = 0;
                    return Environment.ExitCode;
                }

                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                else
                {
                    directory = (new DirectoryInfo(directory)).FullName;  //needed for directories whose name end with a period; if a flle or directory name with end with a period...
                }

                // The lookup key joins version and bits with '¦', for example "2014¦64".
                SQLInstaller installer = SQLInstaller.KnownInstaller[string.Format("{0}¦{1}", version, bits)];

                Console.Title = string.Format(@"Downloading ""{0}"".", installer.Name);
                // ConsoleTitle is updated as well, so ShowStatus puts the percentage in front of
                // this title.
                ConsoleTitle = Console.Title;

                Console.WriteLine(Console.Title);
                Console.WriteLine();

                if (args.Length > 2)
                {
                    directory = args[2];
                    // A quoted path ending in a backslash, such as "C:\Installers\", leaves a
                    // literal quote at the end of the argument under the usual Windows argument
                    // parsing, so that quote is dropped.
                    if (directory.EndsWith(@""""))
                    {
                        directory = directory.Substring(0, directory.Length - 1);
                    }
                }

                // Without the backslash, Path.Combine("C:", name) would give the drive-relative
                // "C:name".
                if (directory.Length == 2 && directory.EndsWith(":"))
                {
                    //for a root directory...fix it so it's "C:" > "C:\"
                    directory = directory + "\\";
                }

                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                    Console.WriteLine(@"Created destination directory ""{0}"".", directory);
                    Console.WriteLine();
                }

                string destinationFile = Path.Combine(directory, installer.FileName);
                bool alreadyValidated = false;

                if (File.Exists(destinationFile))
                {
                    Console.WriteLine(@"Destination file already exists.");
                    Console.WriteLine();

                    // An existing file is reused only if it passes the checksum and signature
                    // check. Otherwise it is replaced by a fresh download.
                    if (!VerifyDownload(installer, destinationFile))
                    {
                        //delete it...
                        Console.WriteLine(@"Destination file is invalid and will be deleted.");
                        Console.WriteLine();

                        // A read-only file, which VerifyDownload leaves after an earlier success,
                        // would otherwise make File.Delete fail.
                        File.SetAttributes(destinationFile, FileAttributes.Normal);
                        File.Delete(destinationFile);

                        // Space is checked only after the bad file is deleted, so its bytes count
                        // as free. On failure the exit code stays -1.
                        if (!AvailableSpace(installer, destinationFile)) {return Environment.ExitCode;}

                        DownloadFile(installer, destinationFile);
                    }
                    else
                    {
                        alreadyValidated = true;
                    }
                }
                else
                {
                    if (!AvailableSpace(installer, destinationFile)) {return Environment.ExitCode;}
                    DownloadFile(installer, destinationFile);
                }

                // A file kept because it already passed is not checked twice. A fresh download is
                // always verified here.
                if (alreadyValidated || VerifyDownload(installer, destinationFile))
                {
                    if (totalBytes > 0)
                    {
                        TimeSpan elapsed = TimeSpan.FromSeconds(totalSeconds );
                        // The rate divides by 1024. For example, 104,857,600 bytes in 125 s prints
                        // 00:02:05 and 819 KB/s.
                        Console.WriteLine(string.Format("Download complete.\n\n{0:N0} bytes in {1:00}:{2:00}:{3:00} ({4:N0} KB/s).",
                                totalBytes,
                                elapsed.Hours,
                                elapsed.Minutes,
                                elapsed.Seconds,
                                (totalBytes / totalSeconds) / 1024));

                        Console.WriteLine();
                    }

                    Console.WriteLine(@"""{0}"" is ready for installation.", destinationFile);

                    OpenDownloadDirectory(directory);

                    Environment.ExitCode = 0;
                }
                else
                {
                    //report error and delete it...
                    Console.Error.WriteLine(@"Download failed: invalid checksum or digital signature.");
                    // The file is deleted whichever check failed, and the exit code stays -1.
                    File.Delete(destinationFile);
                }
            }
            catch (Exception ex)
            {
                // Every exception ends here, including a download error rethrown by DownloadFile.
                // It is logged and printed, and the exit code stays -1.
                Log.Exception(ex);
                Console.Error.WriteLine(ex.ToString());
            }
            finally
            {
                // Runs on every path, so the cursor and title are restored even after an
                // exception.
                Console.CursorVisible = true;
                Console.Title = ConsoleTitle;
            }

            return Environment.ExitCode;
        }

        /// <summary>
        /// e.Cancel is left false, so the process still ends after this handler. The handler only
        /// restores the cursor and removes any partly shrunk reserve file.
        /// </summary>
        private static void Console_CancelKeyPress(object sender, ConsoleCancelEventArgs e)
        {
            Console.CursorVisible = true;
            DeleteReserveFile();
        }

        private static string GetCurrentUserDownloadFolderPath()
        {
            try
            {
                // Registry.GetValue returns null when the key is absent, and ToString then throws,
                // which falls through to the current directory. A missing value under an existing
                // key returns the empty default.
                return Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "{374DE290-123F-4565-9164-39C4925E467B}", string.Empty).ToString();
            }
            catch { }
            
            return Environment.CurrentDirectory;
        }

        private static void OpenDownloadDirectory(string directory)
        {
            // Opens the destination folder with the shell's open verb, so the user sees the
            // finished installer.
            Process.Start(new ProcessStartInfo() { CreateNoWindow = false, Verb = "open", FileName = directory });
        }

        private static bool AvailableSpace(SQLInstaller installer, string destinationFile)
        {
            DriveInfo driveInfo = new DriveInfo(Path.GetPathRoot(destinationFile));
            // The free space must strictly exceed the installer size; equal space fails.
            bool result = driveInfo.AvailableFreeSpace > installer.FileSize;

            if (result)
            {
                // The reserve file claims the space straight away, so other writers cannot use it
                // up while the download runs.
                CreateReserveFile(installer.FileSize, destinationFile);
                return result;
            }

            Console.WriteLine(@"Insuffucient disk space for the destination file.");
            return result;
        }

        private static void CreateReserveFile(long size, string destinationFile)
        {
            lock (reserveFile)
            {
                // The reserve sits beside the destination with a .tmp extension, for example
                // C:\X\setup.exe gives C:\X\setup.tmp. FileMode.Create truncates any leftover file
                // with that name.
                reserveFile = Path.Combine(Path.GetDirectoryName(destinationFile), Path.GetFileNameWithoutExtension(destinationFile) + ".tmp");
                using (FileStream fs = new FileStream(reserveFile, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    fs.SetLength(size);
                }
            }
        }

        private static void DeleteReserveFile()
        {
            lock (reserveFile)
            {
                if (!string.IsNullOrEmpty(reserveFile) && File.Exists(reserveFile))
                {
                    File.Delete(reserveFile);
                }
            }
        }

        private static void SetReserveFileSize(long size)
        {
            lock (reserveFile)
            {
                // A size of 0 is skipped, so once all bytes arrive the reserve keeps its last
                // nonzero size until DeleteReserveFile removes it.
                if (size != 0)
                {
                    using (FileStream fs = new FileStream(reserveFile, FileMode.Open, FileAccess.Write, FileShare.None))
                    {
                        fs.SetLength(size);
                    }
                }
            }
        }

        private static void DownloadFile(SQLInstaller installer, string destinationFile)
        {
            Console.WriteLine(@"Downloading ""{0}"" from ""{1}"" ({2}).", installer.FileName, new Uri(installer.Uri).Host, FormatSize(installer.FileSize,0));

            // The header and status rows are fixed at the current cursor row, and every later
            // redraw returns to them.
            HeaderLine = Console.CursorTop;
            StatusLine = HeaderLine + 1;
            // First draw with 0 bytes done: the rate is 0, so the remaining time shows "Infinite".
            ShowStatus(installer.FileSize, 0, downloadStart);

            using (var client = new WebClient())
            {
                // Both handlers run off the main thread, so they share state only through the
                // static fields and the semaphore.
                client.DownloadProgressChanged += client_DownloadProgressChanged;
                client.DownloadFileCompleted += client_DownloadFileCompleted;
                downloadStart = DateTime.UtcNow;
                client.DownloadFileAsync(new Uri(installer.Uri), destinationFile);

                finished.WaitOne();  //wait for the download to complete
                // The reserve is removed first, then the download error is rethrown on the main
                // thread for Main's catch.
                if (downloadError != null) { DeleteReserveFile(); throw downloadError; }

                //finished...
                ShowStatus(installer.FileSize, installer.FileSize, downloadStart);
            }

            // Removes the reserve after a successful download, since the real file now holds the
            // space.
            DeleteReserveFile();
            Console.WriteLine();
        }

        private static bool VerifyDownload(SQLInstaller installer, string destinationFile)
        {
            bool result = false;

            //getting checksum is fast, but code sign verify is slow, so have an going indication...
            Console.Write("Verifying destination file checksum and digital signature.  ");

            // The timer starts at once and ticks every 100 ms, drawing a spinner while
            // IsValidExtractFile blocks. The two trailing spaces in the prompt give the first
            // backspace something to overwrite.
            using (var timer = new System.Threading.Timer(Tick, null, 0, 100))
            {
                result = installer.IsValidExtractFile(destinationFile);
                // Due time 0 with an infinite period fires one last tick and then stops the timer
                // before it is disposed.
                timer.Change(0, System.Threading.Timeout.Infinite);
            }

            // Steps back over the last spinner character so the following space erases it.
            if (Console.CursorLeft > 0)
            {
                Console.CursorLeft = Console.CursorLeft - 1;
            }

            Console.Write(" ");
            Console.WriteLine();
            Console.WriteLine();

            if (result)
            {
                // A valid file is marked read-only, which Main clears before it deletes a file.
                File.SetAttributes(destinationFile, (File.GetAttributes(destinationFile) | FileAttributes.ReadOnly) );
            }

            return result;
        }

        private static void Tick(Object x)
        {
            // Cycles | / - \ in turn. Each tick backspaces over the previous character and writes
            // the next.
            char step = progress[progressPosition++ % progress.Length];
            Console.Write("\b" + step);
        }

        private static void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            totalSeconds = (DateTime.UtcNow - downloadStart).TotalSeconds;
            downloadError = e.Error;
            finished.Release();
        }

        private static void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // totalBytes keeps the size reported by WebClient, which Main uses for the closing
            // summary.
            totalBytes = e.TotalBytesToReceive;
            // The reserve shrinks to the bytes still expected, so reserve plus partial file stays
            // near the full size. For example, 100 MB total with 30 MB received leaves a 70 MB
            // reserve.
            SetReserveFileSize(totalBytes - e.BytesReceived);

            // Redraws at most twice a second, though the reserve is resized on every event.
            if ((DateTime.UtcNow - lastUpdate).TotalMilliseconds >= 500)
            {
                ShowStatus(e.TotalBytesToReceive, e.BytesReceived, downloadStart);
                lastUpdate = DateTime.UtcNow;
            }
        }

        private static int WindowWidth
        {
            // One column short of the window, so padding to the full width does not wrap the
            // cursor onto the next line.
            get { return Console.WindowWidth - 1; }
        }

        /// <summary>
        /// Draws the header row above the status line. A width change redraws the whole row. A
        /// percentage change rewrites only the percentage and the rate trend arrow.
        /// </summary>
        private static void ShowHeader(string percent, double bytesPerSecond)
        {
            if (WindowWidth != lastWindowWidth || lastPercentage != percent)
            {
                Console.CursorTop = HeaderLine;
                Console.CursorLeft = 0;

                // Same width as the progress bar in ShowStatus. The remaining 30 columns hold the
                // Size (10), Rate (9) and Remaining (10) labels plus one separator.
                int headerWidth = WindowWidth - 30;
                string header = "";

                if (WindowWidth >= MinimumConsoleWidth)
                {
                    string headerText = (@"Progress: " + PrePad(percent, 5));
                    // Centers the text in headerWidth. For example, at usable width 79,
                    // headerWidth is 49 and the text "Progress:  12.5%" is 15 long, so each side
                    // gets round(24.5 - 7.5) = 17 spaces.
                    string leading = new string(' ', Convert.ToInt32(Math.Round((((double)headerWidth / 2) - (((double)headerText.Length) / 2)))));
                    string trailing = new string(' ', Convert.ToInt32(Math.Round((((double)headerWidth / 2) - (((double)headerText.Length) / 2)))));

                    if (WindowWidth >= MinimumConsoleWidth)
                    {
                        header = leading + headerText + trailing;
                        // Padding to headerWidth + 1 matches the bar and the space after it on the
                        // status line, so the labels sit over their values.
                        header = PostPad(header, headerWidth + 1);
                    }

                    if (WindowWidth != lastWindowWidth)
                    {
                        //redraw full header...

                        Console.Write(header);
                        Console.Write(PostPad(@"Size", 10));
                        Console.Write(PostPad(@"Rate", 9));
                        Console.Write(PrePad(@"Remaining", 10));

                        if (WindowWidth > Console.CursorLeft)
                        {
                            Console.Write(new string(' ', WindowWidth - Console.CursorLeft));
                        }
                    }
                    else
                    {
                        //update percent...
                        Console.CursorLeft = leading.Length + 10;
                        // The cursor was placed just past the 10-character "Progress: ", so only
                        // the five-character percentage is rewritten.
                        Console.Write(PrePad(percent, 5));

                        //trend up/down...
                        double percentChange = 0;
                        // Skipped on the first update, when there is no earlier rate to divide by.
                        if (lastBytesPerSecond != 0)
                        {
                            // For example, a rate going from 1000 to 1030 B/s is a 3% change,
                            // above 2.5, so a green up arrow is shown.
                            percentChange = (((bytesPerSecond - lastBytesPerSecond) / lastBytesPerSecond) * 100);

                            if (percentChange > PrecentChangeThreshold)
                            {
                                Console.ForegroundColor = ConsoleColor.Green;
                                // With headerWidth 49 the header is 50 long, so the arrow goes at
                                // column 65, just right of the "Rate" label that starts at column
                                // 60.
                                Console.CursorLeft = header.Length + 15;
                                Console.Write(@"↑");
                                Console.ResetColor();
                            }
                            else if (percentChange < -PrecentChangeThreshold)
                            {
                                Console.ForegroundColor = ConsoleColor.Red;
                                Console.CursorLeft = header.Length + 15;
                                Console.Write(@"↓");
                                Console.ResetColor();
                            }
                            else
                            {
                                Console.CursorLeft = header.Length + 15;
                                Console.Write(" ");
                            }
                        }

                        // Updated only on percentage-only redraws; a full redraw keeps the old
                        // rate for the next comparison.
                        lastBytesPerSecond = bytesPerSecond;
                    }
                }
                else
                {
                    //window too small; no "Progress:" text, no extra words...
                    Console.Write(PostPad(@"Size", 10));
                    Console.Write(PostPad(@"Rate", 9));
                    Console.Write(PrePad(@"Remaining", 10));

                    // Spaces out to the usable width clear any text left from a wider layout.
                    if (WindowWidth > Console.CursorLeft)
                    {
                        Console.Write(new string(' ', WindowWidth - Console.CursorLeft));
                    }
                }

                lastWindowWidth = WindowWidth;
                lastPercentage = percent;
            }
        }

        private static double GetBytesPerSecond(long completed, DateTime startTime)
        {
            TimeSpan elapsed = DateTime.UtcNow - startTime;
            double bytesPerSecond = 0;

            if (elapsed.TotalMilliseconds > 0)
            {
                // For example, 5,000,000 bytes in 2,500 ms gives 2,000,000 B/s. Zero elapsed time
                // gives 0.
                bytesPerSecond = (completed / elapsed.TotalMilliseconds) * 1000;
            }

            return bytesPerSecond;
        }

        private static string FormatRate(long completed, DateTime startTime)
        {
            string result = "";

            TimeSpan elapsed = DateTime.UtcNow - startTime;
            double bytesPerSecond = 0;

            if (elapsed.TotalMilliseconds > 0)
            {
                bytesPerSecond = (completed / elapsed.TotalMilliseconds) * 1000;
            }

            // Units step by 1000, not 1024. For example, 2,000,000 B/s prints "2.0 MB/s", padded
            // to 10 characters.
            if (bytesPerSecond > (1000 * 1000 * 1000))
            {
                bytesPerSecond = bytesPerSecond / 1000 / 1000 / 1000;
                result += string.Format("{0:##0.0} GB/s", bytesPerSecond);
            }
            else if (bytesPerSecond > (1000 * 1000))
            {
                bytesPerSecond = bytesPerSecond / 1000 / 1000;
                result += string.Format("{0:##0.0} MB/s", bytesPerSecond);
            }
            else if (bytesPerSecond > 1000)
            {
                bytesPerSecond = bytesPerSecond / 1000;
                result += string.Format("{0:##0.0} KB/s", bytesPerSecond);
            }
            else
            {
                // The extra space makes "B/s" as wide as the two-letter units, so the column keeps
                // its width.
                result += string.Format("{0:##0.0}  B/s", bytesPerSecond);
            }

            return PostPad(result, 10);
        }

        /// <summary>
        /// Uses the same 1000-based steps as FormatRate. DownloadFile passes padding 0 so its
        /// header text is not padded. For example, 1,234,567 gives "1.2 MB".
        /// </summary>
        private static string FormatSize(double completed, int padding = 10)
        {
            string result = "";

            if (completed > (1000 * 1000 * 1000))
            {
                completed = completed / 1000 / 1000 / 1000;
                result += string.Format("{0:##0.0} GB", completed);
            }
            else if (completed > (1000 * 1000))
            {
                completed = completed / 1000 / 1000;
                result += string.Format("{0:##0.0} MB", completed);
            }
            else if (completed > 1000)
            {
                completed = completed / 1000;
                result += string.Format("{0:##0.0} KB", completed);
            }
            else
            {
                result += string.Format("{0:##0.0}  B", completed);
            }

            return PostPad(result, padding);
        }

        private static TimeSpan GetTimeRemaining(long completed, long total, DateTime startTime)
        {
            double bytesPerSecond = GetBytesPerSecond(completed, startTime);

            if (bytesPerSecond == 0)
            {
                //no download rate yet, so return a "wait" value...
                return TimeSpan.MaxValue;
            }

            // For example, 70,000,000 bytes left at 2,000,000 B/s gives 35 s.
            return TimeSpan.FromSeconds((total - completed) / bytesPerSecond);
        }

        private static string FormatLeft(long completed, long total, DateTime startTime)
        {
            TimeSpan timeRemaining = GetTimeRemaining(completed, total, startTime);

            //infinite?
            if (timeRemaining == TimeSpan.MaxValue) { return PrePad(@"Infinite", 9); }

            // Shows only the hour, minute and second parts, as hh:mm:ss in 9 columns.
            return PrePad(string.Format(@"{0:00}:{1:00}:{2:00}", timeRemaining.Hours, timeRemaining.Minutes, timeRemaining.Seconds), 9);
        }

        private static double GetPercentComplete(long completed, long total)
        {
            // Floating-point division: a zero total gives NaN for zero completed bytes and
            // infinity otherwise, rather than an exception.
            return (double)completed / (double)total * 100.0;
        }

        /// <summary>
        /// Builds a bar exactly length characters wide: full blocks, at most one half block, ─
        /// filler, and caps only at an empty start or an unfinished end.
        /// </summary>
        private static string FormatStatusBar(long total, long completed, int length)
        {
            string result = "";
            double percentComplete = GetPercentComplete(completed, total);
            double stepSize = 100.0 / length;

            int fullStepCount = Convert.ToInt32(Math.Floor((percentComplete / stepSize)));
            // partialStepCount is 0 or 1, set when the fractional step is at least 0.5. For
            // example, at length 49 and 13.3%, 13.3 / 2.04 is about 6.52, giving 6 full blocks and
            // 1 half block.
            int partialStepCount = Convert.ToInt32(Math.Floor(((percentComplete / stepSize) + 0.5))) - fullStepCount;

            string start = "";
            // The left cap appears only while nothing is filled.
            if (fullStepCount == 0 && partialStepCount == 0)
            {
                start = "├";
            }

            result += start;
            result += new string('█', fullStepCount);
            result += new string('▌', partialStepCount);

            string end = "";
            // The right cap is dropped once the filled part reaches the full length, at 100%.
            if (fullStepCount + partialStepCount < length)
            {
                end = "┤";
            }

            // Filler is what the caps and blocks leave unused, so the total always equals length.
            int filler = length - (start.Length + fullStepCount + partialStepCount + end.Length);
            if (filler > 0)
            {
                result += new string('─', filler);
            }

            result += end;
            return result;
        }

        /// <summary>
        /// Left-pads to the given width. Longer strings are returned as they are, not cut.
        /// </summary>
        private static string PrePad(string s, int length)
        {
            string result = s;

            if (result.Length < length)
            {
                result = (new string(' ', length - result.Length)) + result;
            }

            return result;
        }

        /// <summary>
        /// Right-pads to the given width. Longer strings are returned as they are, not cut.
        /// </summary>
        private static string PostPad(string s, int length)
        {
            string result = s;

            if (result.Length < length)
            {
                result += new string(' ', length - result.Length);
            }

            return result;
        }

        private static void ShowStatus(long totalBytes, long completedBytes, DateTime startTime)
        {
            // Both the main thread and the progress-event thread draw through here, so the lock
            // keeps cursor moves and writes from interleaving.
            lock (FormatLocker)
            {
                string percent = string.Format("{0:##0.0}%", GetPercentComplete(completedBytes, totalBytes));

                // The percentage also appears in the title, which is the only place it shows when
                // the window is too narrow for the header text.
                Console.Title = string.Format(@"{0} - {1}", percent, ConsoleTitle);
                ShowHeader(percent, GetBytesPerSecond(completedBytes, startTime));

                Console.CursorTop = StatusLine;
                Console.CursorLeft = 0;

                //the progress bar is only shown if the console window is wide enough
                if (WindowWidth >= MinimumConsoleWidth)
                {
                    int renderWidth = WindowWidth - 30;
                    // The bar plus a space takes WindowWidth - 29 columns. Size (10), rate (10)
                    // and remaining (9) fill the last 29.
                    Console.Write(FormatStatusBar(totalBytes, completedBytes, renderWidth) + @" ");
                }

                string size = FormatSize(completedBytes, 10);
                string bytesPerSecond = FormatRate(completedBytes, startTime);
                string left = FormatLeft(completedBytes, totalBytes, startTime);

                Console.Write(size);

                // The rate turns red below 10 KB/s, measured in 1024-byte units unlike the
                // displayed value, and the remaining time turns red above one hour.
                if (GetBytesPerSecond(completedBytes, startTime) < 10 * 1024)
                {
                    Console.ForegroundColor = ConsoleColor.Red;
                }

                Console.Write(bytesPerSecond);
                Console.ResetColor();

                if (GetTimeRemaining(completedBytes, totalBytes, startTime).TotalSeconds > (1 * 60 * 60))
                {
                    Console.ForegroundColor = ConsoleColor.Red;
                }

                Console.Write(left);
                Console.ResetColor();

                if (WindowWidth > Console.CursorLeft)
                {
                    // Trailing spaces clear leftovers from a wider earlier line.
                    Console.Write(new string(' ', WindowWidth - Console.CursorLeft));
                }
            }
        }
    }
}
