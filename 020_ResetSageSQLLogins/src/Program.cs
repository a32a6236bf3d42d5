/*
 * Reads a server, login and password from the command line, prints a banner, and passes them to
 * ResetSageSqlLoginsToDefault. That call's result becomes the process exit code, with console
 * colours restored on every path out.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using Sage.BISQL;

namespace ResetSageSQLLogins
{
    class Program
    {
        public static readonly string Filename = "ResetSageSQLLogins.exe";
        public static readonly string Version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
        /// <summary>
        /// This is the file's creation time, not its compile time, so copying the executable can
        /// change the banner.
        /// </summary>
        public static readonly DateTime BuildTime = File.GetCreationTime(Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// The ‴ marks are turned into double quotes afterwards, so the verbatim example string
        /// needs no quote escaping.
        /// </summary>
        private static readonly string Usage = (string.Empty +
             Filename + "\r\n" +
             "\r\n" +
             "Resets dedicated SQL Server passwords used by Sage 300 ELNETIA applications.\r\n" +
             "\r\n" +
             "Usage: " + Filename + " ‴SQLServer‴ ‴Login‴ ‴Password‴\r\n" +
             "Example: " + Filename + " ‴" + Environment.MachineName + @"\Sage300ELNETIA‴ ‴sa‴ ‴P@$$w0rd‴" + "\r\n")
             .Replace("‴", "\"");

        static int Main(string[] args)
        {
            try
            {
                // Clear throws IOException when output is redirected; ignoring it lets the tool
                // still run.
                Console.Clear();
            }
            catch (IOException)
            {
            }
            Console.ResetColor();

            // Any count other than three prints usage and exits with -1.
            if (args.Length != 3)
            {
                Console.WriteLine(Usage);
                Console.ResetColor();
                return -1;
            }

            var server = args[0];
            var login = args[1];
            var password = args[2];

            try
            {
                Console.ResetColor();
                Console.WriteLine($"Title:  “{Filename}”      Version {Version}      built on {BuildTime}");
                Console.WriteLine("Resetting Sage SQL Logins on server \"" + server + "\"...");

                // Zero means success; any other value is returned unchanged as the exit code.
                var errno = ResetSageSqlLogins.ResetSageSqlLoginsToDefault(server, login, password, true);
                if (errno != 0)
                    Console.WriteLine("Failure. Inspect the Sage log file for more information.");
                else
                {
                    Console.ForegroundColor = ConsoleColor.DarkGreen;
                    Console.WriteLine("Success!");
                }
                return errno;
            }
            finally
            {
                // Runs even if the reset call throws, undoing the green success colour.
                Console.ResetColor();
            }

        }
    }
}
