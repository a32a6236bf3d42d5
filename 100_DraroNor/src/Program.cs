/*
 * Runs as a helper process that reports machine diagnostics to a parent process over an anonymous
 * pipe, whose handle arrives as the first argument. With one argument, Main gathers OS, .NET,
 * hardware, user and product facts. It sends each fact as a record: an int severity tag followed
 * by a length-prefixed string, with a -1 tag ending the stream. With a second argument of
 * "Security", it writes only the single value returned by the security check. The reader at the
 * other end must parse this same tag-then-string order, and the three Output helpers write every
 * record.
 */
using Sage.Business.Security;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Reflection;

namespace DraroNor
{
    class Program
    {
        /// <summary>
        /// Tags sent before each record, which the reader uses to decide how to show the line. EOF
        /// is -1 so it cannot collide with the 0, 1 and 2 severities, and no string follows it.
        /// </summary>
        const int EOF = -1;
        const int Log = 0;
        /// <summary>
        /// Each severity is one more than the previous one, so Log, Warning and RedLine are 0, 1
        /// and 2. Inserting a level here shifts the later values the reader relies on.
        /// </summary>
        const int Warning = Log + 1;
        const int RedLine = Warning + 1;

        /// <summary>
        /// Both values are read from the executing assembly's file when the class is first
        /// initialized. BuildTime is that file's creation time on disk.
        /// </summary>
        public static readonly string Version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
        public static readonly DateTime BuildTime = File.GetCreationTime(Assembly.GetExecutingAssembly().Location);

        public static void Main(string[] args)
        {
            //If the handle argument is not there, the pipe cannot be created
            if ((args.Length == 0) || (args.Length > 2))
            {
                // The error goes to stderr because there is no usable pipe to report through. For
                // example, three arguments also land here.
                Console.Error.WriteLine("DraroNor must be given a pipe handle as an argument.");
                return;
            }

            // Two arguments mean a mode keyword follows the handle. The comparison below is
            // case-sensitive, so "security" is rejected as invalid.
            if (args.Length == 2) //We have an extended argument. Execute the requested behavior.
            {
                if (args[1] == "Security")
                {
                    // The handle string is passed as given and the pipe is opened for writing
                    // only. A bad handle makes the constructor throw, and nothing here catches it.
                    using (var pipeClient = new AnonymousPipeClientStream(
                        PipeDirection.Out, args[0]))
                    using (var binaryWriter = new BinaryWriter(pipeClient)) //use binary write to transfer booleans
                    {
                        // Only this one value is written, with no tag and no EOF marker, so the
                        // parent must read it directly rather than through its record loop.
                        binaryWriter.Write(SecurityServices.EnforceSecurityRestrictions());
                    }
                }
                else
                    Console.Error.WriteLine("Invalid parameter: " + args[1]);
            }
            else
            {
                // The nested using blocks dispose the writer and then the pipe, so the parent's
                // read end sees the pipe close only after the EOF tag.
                using (var pipeClient = new AnonymousPipeClientStream(
                    PipeDirection.Out, args[0]))
                using (var binaryWriter = new BinaryWriter(pipeClient)) //use binary write to transfer booleans
                {
                    // Each OutputStandard call writes tag 0 plus its text, and the order of these
                    // calls is the order in which the parent receives the lines.
                    OutputStandard(binaryWriter, "OS Name: " + Sage.Environment.OSVersion.Description);
                    OutputStandard(binaryWriter, string.Format("OS Version: {0}",
                                                            Sage.Environment.OSVersion.RealVersion));
                    OutputStandard(binaryWriter, "OS Version (compatibility mode): " +
                                                 System.Environment.OSVersion.VersionString);

                    // The release number and source description come back through out parameters
                    // alongside the returned version, and all three are reported.
                    var version = Sage.Environment.DotNetFramework.GetVersionInformation(out var release,
                                                                                        out var versionSource);
                    OutputStandard(binaryWriter, string.Format(".NET Framework Version: {0}", version));
                    OutputStandard(binaryWriter, string.Format(".NET Framework release: {0}", release));
                    OutputStandard(binaryWriter, ".NET Framework source: " + versionSource);

                    // Only the second item of the UACLevel tuple is reported.
                    OutputStandard(binaryWriter, "UAC Level: " + Sage.Environment.Machine.UACLevel().Item2);

                    // The crash dump state chooses between a Warning record and a Log record, so
                    // exactly one line is sent either way.
                    if (Sage.Environment.Machine.IsCrashDumpEnabled())
                        OutputWarning(binaryWriter, "Crash Dump Enabled. This is a security risk.");
                    else
                        OutputStandard(binaryWriter, "Crash Dump Disabled.");
                    OutputStandard(binaryWriter, string.Format("System uptime: {0}",
                                                               Sage.Environment.Machine.Uptime()));
                    // {0:N0} formats with group separators and no decimals in the current culture,
                    // so 16384 becomes "16,384" under en-US.
                    OutputStandard(binaryWriter, string.Format("System Total Physical Memory: {0:N0} MB",
                                                               Sage.Environment.Machine
                                                                   .GetTotalPhysicalMemoryInMB()));
                    OutputStandard(binaryWriter, string.Format("Domain Controller: {0}",
                                                               Sage.Environment.Machine.IsDomainController()));
                    OutputStandard(binaryWriter, string.Format("Virtual Machine: {0}",
                                                               Sage.Environment.Machine.IsVirtualMachine()));
                    OutputStandard(binaryWriter, string.Format("Workgroup: {0}",
                                                               Sage.Environment.Machine.IsWorkgroup()));
                    OutputStandard(binaryWriter, string.Format("System Drive free space: {0:N0} GB",
                                                               Sage.Environment.Machine
                                                                   .GetSystemDriveAvailableFreeSpaceInGB()));

                    OutputStandard(binaryWriter, string.Format("CPU: {0}",
                                                               Sage.Environment.Machine.GetCPUName()));
                    OutputStandard(binaryWriter, string.Format("{0} CPUs at {1:N0} MHz",
                                                               Sage.Environment.Performance.NumberOfProcessors,
                                                               Sage.Environment.Performance.ProcessorSpeedInMHz));

                    var integerPerformanceEstimate = Sage.Environment.Machine.GetIntegerPerformanceEstimate();
                    OutputStandard(binaryWriter, string.Format("CPU Integer Performance: {0:N0} IntMarks",
                                                               integerPerformanceEstimate));
                    OutputStandard(binaryWriter, string.Format("NIC Speed: {0:N0} Mbps",
                                                               Sage.Environment.Performance.NICSpeedInMbps));
                    OutputStandard(binaryWriter, string.Format("Current Login account: {0}",
                                                               Sage.Environment.User.Name()));
                    OutputStandard(binaryWriter, string.Format("Current RunAs account: {0}",
                                                               Sage.Environment.User.RunAs()));
                    OutputStandard(binaryWriter, string.Format("Current Login is Administrator: {0}",
                                                               Sage.Environment.User.InAdministratorsRole()));

                    // Integer division truncates: a working set of 157,286,400 bytes gives 150,
                    // and anything under 1 MiB shows as 0.
                    OutputStandard(binaryWriter, string.Format("Current memory working set: {0:N0} MBs",
                                                                Process.GetCurrentProcess().WorkingSet64 / 1024 / 1024));
                    OutputStandard(binaryWriter,
                                   "OS Regional Settings: " + System.Threading.Thread.CurrentThread.CurrentCulture.Name + ".");
                    OutputStandard(binaryWriter,
                                   "Sage 300 ELNETIA Installation Country: " + Sage.Environment.Sage300ELNETIA.InstallCountry + ".");
                    OutputStandard(binaryWriter, string.Format("Sage 300 ELNETIA Installation Version: {0}",
                                                                Sage.Environment.Sage300ELNETIA.InstallVersion));

                    OutputStandard(binaryWriter,
                                   string.Format("Pervasive Max Microkernel Memory Usage percent: {0}",
                                                 Sage.Environment.Pervasive.GetMaxMicroKernelMemoryUsage()));

                    // ODBC tracing is the only condition sent with the RedLine tag. When tracing
                    // is off, no line is sent at all.
                    if (Sage.Environment.Machine.IsODBCTracingEnabled())
                    {
                        OutputRedLine(binaryWriter,
                            "32-bit ODBC Tracing is enabled. This will dramatically slow-down Replicator.");
                    }

                    // The -1 tag tells the reader the record list is complete. It is written as an
                    // int, like the other tags.
                    binaryWriter.Write(EOF);
                    // Flush pushes the buffered bytes into the pipe before disposal begins.
                    binaryWriter.Flush();
                }
            }
        }

        /// <summary>
        /// Writes the RedLine tag as a four-byte little-endian int, then the text as a
        /// length-prefixed UTF-8 string. The parent reads this pair as one record.
        /// </summary>
        static void OutputRedLine(BinaryWriter writer, string value)
        {
            writer.Write(RedLine);
            writer.Write(value);
        }

        /// <summary>
        /// Same record layout as OutputRedLine, but with tag 1.
        /// </summary>
        static void OutputWarning(BinaryWriter writer, string value)
        {
            writer.Write(Warning);
            writer.Write(value);
        }

        /// <summary>
        /// Same record layout as OutputRedLine, but with tag 0. Most lines Main sends go through
        /// here.
        /// </summary>
        static void OutputStandard(BinaryWriter writer, string value)
        {
            writer.Write(Log);
            writer.Write(value);
        }
    }
}
