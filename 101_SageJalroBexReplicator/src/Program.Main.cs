/*
 * Runs a replicator process for one company. Main parses a single "Replicate" command: a bad
 * command line returns 1, success returns 0, and any later exception is logged, printed in red and
 * returns 2. Replicate reads the company's settings and takes a mutex so that only one replicator
 * runs per company. It then subscribes to table change notifications, starts the monitors and the
 * queue consumer, and finally replicates the tables. Ctrl+C and the loss of the mutex both set
 * exitSystem, which the workers poll. The colour writers share Console_Lock so that a coloured
 * write is never interleaved with another coloured write.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Sage.BISQL.SecuredAccounts;
using Sage.CommandLine;
using Sage.Diagnostics;
using Sage.GeneratedORM.Replicator;

namespace Sage.JalroBex.Replicator
{
    /// <summary>
    /// JalroBex.exe: "Replicate --Server &lt;instance&gt; --Database &lt;company database&gt;" starts the
    /// file, trace-log and transaction-log monitors, the change-queue producer and consumer, and
    /// replicates the company's tables as their changes arrive.
    /// </summary>
    public static class Program
    {
        /// <summary>Set when the process is asked to stop; every worker loop checks it.</summary>
        public static volatile bool exitSystem;

        /// <summary>Held while a worker writes one multi-part console line.</summary>
        public static readonly object Console_Lock = new object();

        /// <summary>The data files that the monitors saw change, for the change-queue producer.</summary>
        public static readonly BlockingCollection<PervasiveDataFileChange> PervasiveFileChangeQueue = new BlockingCollection<PervasiveDataFileChange>();

        public static readonly string Version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;

        /// <summary>
        /// This is the creation time of the executable's file on disk, not a time stored inside the
        /// assembly.
        /// </summary>
        public static readonly DateTime BuildTime = File.GetCreationTime(Assembly.GetExecutingAssembly().Location);

        public static int Main(string[] args)
        {
            var server = new Argument<string>('S', "Server", "Name of the SQL Server instance to replicate into.");
            var database = new Argument<string>('d', "Database", "Name of the company database to replicate.");
            // There is one subcommand. Parse fills server.Value and database.Value, which
            // Replicate uses below.
            var parser = new CommandArgs(new List<SubCommand>
            {
                new SubCommand("Replicate", "Replicates a company's Pervasive data into SQL Server.", new Argument[] { server, database }),
            }, "JalroBex.exe");

            try
            {
                parser.Parse(args);
            }
            catch (CommandLineException ex)
            {
                // Exit code 1 means only that the command line could not be parsed; nothing has
                // been started yet.
                ex.WriteToConsole();
                return 1;
            }

            try
            {
                // Verify runs before Record, and both run before anything is replicated. If either
                // throws, the exception falls to the catch below and the process returns 2.
                Environment.Verify();
                Environment.Record();
                Replicate(server.Value, database.Value);
                return 0;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                WriteRedLine("{0}", ex.Message);
                return 2;
            }
        }

        private static void Replicate(string serverName, string databaseName)
        {
            // The handler is registered before any worker starts, so a Ctrl+C during setup is also
            // handled. Setting e.Cancel keeps the process alive, so workers can stop on exitSystem
            // and the change queue is marked complete instead of being cut off.
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                exitSystem = true;
                Scheduler.ChangeQueue.CompleteAdding();
            };

            SQL.Server server = SecuredAccountManager.GetServerForReplicator(serverName);
            Database_Setting databaseSetting;
            // The configuration database is opened only to read this company's setting, and it is
            // disposed before the mutex is taken.
            using (SQL.Database configurationDatabase = server.GetConfigurationDatabase())
            {
                databaseSetting = Database_Setting.Read(configurationDatabase, databaseName);
            }

            // The mutex is taken before any monitor starts. A second replicator for the same
            // company therefore throws here, returning 2 without having started anything.
            HoldSelfTerminationMutex(server, databaseName);

            // The handler is subscribed before the monitors start, so no notification raised at
            // startup is lost. Each notification queues the file as a Modified change.
            Table_Setting.ChangeNotificationDue += file =>
                PervasiveFileChangeQueue.Add(new PervasiveDataFileChange(file, PervasiveDataFileChange.ChangeType.Modified));
            MKDFileMonitor.Start(databaseSetting);
            PervasiveTraceLogMonitor.Start(serverName);
            PervasiveTransactionLogMonitor.Start();
            ChangeInserter.Start(serverName);
            Scheduler.StartChangeQueueConsumer(server, databaseName);
            // Tables are replicated only after every monitor and the queue consumer are running.
            Scheduler.ReplicateTables(server, databaseSetting, databaseSetting.TableSettings);
        }

        /// <summary>
        /// Takes the company's "ReplicatorSelfTerminationMutex¦&lt;database&gt;" in the configuration
        /// database and records this process as the company's replicator, so that the System
        /// Administrator can stop it: killing the mutex's session ends this process.
        /// </summary>
        private static void HoldSelfTerminationMutex(SQL.Server server, string databaseName)
        {
            SQL.Mutex mutex;
            // When TryAcquire fails, mutex describes the current holder, and its host and process
            // go into the error message.
            if (!SQL.Mutex.TryAcquire(server.DataSource, SQL.Server.ConfigurationDatabaseName, server.AuthenticationMode, server.Login, server.Password,
                "ReplicatorSelfTerminationMutex¦" + databaseName, "JalroBex", out mutex))
            {
                throw new InvalidOperationException($"A replicator for “{databaseName}” already runs on {mutex.Host} (process {mutex.Process}).");
            }

            using (SQL.Database configurationDatabase = server.GetConfigurationDatabase())
            using (SQL.Connection connection = configurationDatabase.CreateConnection())
            using (SQL.Command command = connection.CreateCommand())
            {
                // The process ID is stored in the company's Database_Setting row, which records
                // this process as the company's replicator.
                command.SetParameter("ReplicatorPID", Process.GetCurrentProcess().Id);
                command.SetParameter("DatabaseName", databaseName);
                command.ExecuteNonQuery("UPDATE [Replicator].[Database_Setting] SET [ReplicatorPID] = @ReplicatorPID WHERE [DatabaseName] = @DatabaseName;");
            }

            // The mutex is checked once a second. When it is no longer held, the process exits
            // with code 0 even if other workers are mid-task.
            Task.Run(() =>
            {
                while (mutex.IsHeld())
                {
                    Thread.Sleep(1000);
                }
                Log.Information("The self-termination mutex was released: stopping.");
                exitSystem = true;
                System.Environment.Exit(0);
            });
        }

        /// <summary>Builds the standard, custom and dictionary mode views of one replicated table.</summary>
        public static void CreateReportingViews(SQL.Database database, Database_Setting databaseSetting, string tableName)
        {
            SQL.Server server = database.Server;
            using (SQL.Connection connection = database.CreateConnection())
            {
                StandardModeViewsCreator.CreateView(server, connection, databaseSetting, "Standard", tableName);
                CustomModeViewsCreator.CreateView(server, connection, databaseSetting, "Custom", tableName);
                DictionaryModeViewsCreator.CreateView(server, connection, databaseSetting, "Dictionary", tableName);
            }
        }

        /// <summary>
        /// True when SQL Server refused a column that the source no longer names that way: a custom
        /// label was changed while the table was being replicated.
        /// </summary>
        public static bool IsCustomLabelChangedException(Exception ex)
        {
            // The whole InnerException chain is checked, because the SqlException may be wrapped.
            // SQL Server error 207 is "Invalid column name".
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                if (e is SqlException sql && sql.Number == 207)
                    return true;
            }
            return false;
        }

        public static void Write(string format, params object[] args)
        {
            Console.Write(format, args);
        }

        public static void WriteLine(string format, params object[] args)
        {
            Console.WriteLine(format, args);
        }

        /// <summary>Goes back to the start of the line, so the next write replaces a progress line.</summary>
        public static void WriteCR()
        {
            // A carriage return without a line feed, so the next Write overwrites the current
            // line.
            Console.Write("\r");
        }

        public static void WriteGreen(string format, params object[] args)
        {
            WriteColored(ConsoleColor.Green, format, args);
        }

        public static void WriteRed(string format, params object[] args)
        {
            WriteColored(ConsoleColor.Red, format, args);
        }

        public static void WriteRedLine(string format, params object[] args)
        {
            // The newline is appended to the format, so it is written in red inside the same
            // locked write.
            WriteColored(ConsoleColor.Red, format + System.Environment.NewLine, args);
        }

        public static void WriteWarningLine(string format, params object[] args)
        {
            WriteColored(ConsoleColor.Yellow, format + System.Environment.NewLine, args);
        }

        private static void WriteColored(ConsoleColor color, string format, object[] args)
        {
            lock (Console_Lock)
            {
                // The previous colour is restored inside the lock, so two threads cannot leave the
                // console in each other's colour. Write and WriteLine do not take this lock.
                ConsoleColor previous = Console.ForegroundColor;
                Console.ForegroundColor = color;
                Console.Write(format, args);
                Console.ForegroundColor = previous;
            }
        }
    }
}
