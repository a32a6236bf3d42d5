/*
 * Runs one SQL query given on the command line and prints its rows as CSV to the console. Main
 * declares the options, parses them, and stops after printing the parse error if parsing fails. It
 * then opens the server, database, connection and command in nested using blocks, so each is
 * disposed in reverse order whether the query finishes or throws. When the reader has rows and the
 * format is CSV, PrintCsvTable writes a header line and one line per record; otherwise only a
 * success message appears. Any exception after parsing is printed in red, and the previous console
 * color is restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Text;
using Sage.CommandLine;
using Sage.BISQL;
using Sage.SQL;
using Sage.PersistentStorage.Interfaces;

namespace Sage.EvdaLia
{
	public static class Program
	{
        public static void Main(string[] args)
        {
            Argument<string> argServer = new Argument<string>(
                    shortName: 'S',
                    longName: "Server",
                    description: "Name of the SQL Server instance to connect to.")
            {
                Example = Environment.MachineName + "\\InstanceName",
            };

            Argument<string> argDatabaseName = new Argument<string>(
                    shortName: 'd',
                    longName: "Database",
                    description: "Name of the database to use.");

            Argument<string> argQuery = new Argument<string>(
                    shortName: 'Q',
                    longName: "Query",
                    description: "The query to execute.")
            {
                Example = "\"SELECT * FROM <table_name>;\"",
            };

            // Only an empty value or CSV is accepted, with CSV as the default; an empty value
            // skips table output, so even a query with rows then prints just the success message.
            ArgumentSet argOutputFormat = new ArgumentSet(
                    shortName: 'o',
                    longName: "OutputFormat",
                    description: "The output format",
                    validInputs: new string[] { "", "CSV" },
                    defaultValue: "CSV");

            Argument<string> argPassword = new Argument<string>(
                    shortName: 'P',
                    longName: "Password",
                    description: "Password to connect to the database.",
                    defaultValue: string.Empty);

            // The timeout is passed unchanged to CreateCommand, so what the default of zero means
            // is decided there.
            Argument<int> argTimeOut = new Argument<int>(
                    shortName: 't',
                    longName: "QueryTimeout",
                    description: "Number of second to wait on the query execution before terminating it.",
                    defaultValue: 0);

            Argument<string> argUserName = new Argument<string>(
                    shortName: 'U',
                    longName: "UserName",
                    description: "Login ID to connect to the database.",
                    defaultValue: string.Empty);

            List<Argument> arguments = new List<Argument>()
            {
                argDatabaseName,
                argOutputFormat,
                argPassword,
                argQuery,
                argTimeOut,
                argServer,
                argUserName
            };

            CommandArgs commandArgs = new CommandArgs(
                arguments,
                "Sage SQL Command",
                "Usage: " + Path.GetFileName(Assembly.GetExecutingAssembly().Location) + " -S <Server_name> -d <database_name> -Q \"SELECT @@Version; -- for example\" -o csv",
                false);

            List<string> argsList = args.ToList();
            try
            {
                commandArgs.Parses(ref argsList);
            }
            catch (CommandLineException ex)
            {
                // A parse error ends the program here, before any connection is attempted.
                ex.WriteToConsole();
                return;
            }

            try
            {
                // The user name and password overload is used only when both are non-blank; giving
                // just one of them falls back to the overload that takes only the server name.
                using (Sage.SQL.Server server = (string.IsNullOrWhiteSpace(argUserName.Value) || string.IsNullOrWhiteSpace(argPassword.Value) ? Server_Extensions.GetServer(argServer.Value) : Server_Extensions.GetServer(argServer.Value, argUserName.Value, argPassword.Value)))
                {
                    using (Sage.SQL.Database database = server.GetDatabase(argDatabaseName.Value))
                    {
                        using (Sage.SQL.Connection connection = database.CreateConnection())
                        {
                            using (Sage.SQL.Command command = connection.CreateCommand(argTimeOut.Value))
                            {
                                // This line is written after the command is created but before the
                                // query runs, so it appears even when the query itself then fails.
                                Console.WriteLine("Connected to \"" + database.Name + "\" on Server: " + server.DataSource);

                                using (Sage.SQL.Reader reader = command.ExecuteQuery(argQuery.Value))
                                {
                                    // When the query returns no rows, such as an UPDATE, no header
                                    // line is printed, only the success message.
                                    if (reader.HasRows && argOutputFormat.Value.Equals("CSV", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        PrintCsvTable(reader);
                                    }
                                    else
                                    {
                                        Console.WriteLine("Command executed successfully.");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The current color is saved first so that the red error text does not leave later
                // console output red.
                ConsoleColor color = Console.ForegroundColor;
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine(e);
                Console.ForegroundColor = color;
            }
        }

        /// <summary>
        /// The whole table is built in one StringBuilder and written with a single Write at the
        /// end; if reading fails partway, the exception reaches Main's handler and none of the rows
        /// are printed.
        /// </summary>
        private static void PrintCsvTable(IReader result)
        {
            StringBuilder sb = new StringBuilder();
            // The header row lists column names joined by commas, quoted as the values are below.
            sb.AppendLine(string.Join(",", Enumerable.Range(0, result.FieldCount).Select(result.ColumnName).Select(QuoteCsv).ToList()));

            // One array is reused for every record; each index from zero to FieldCount minus one
            // is overwritten on every pass, so no value carries over from the previous row.
            string[] csvRow = new string[result.FieldCount];
            while (result.Read())
            {
                for (int col = 0; col < result.FieldCount; col++)
                {
                    csvRow[col] = result.GetValue(col).ToString();
                    // Line breaks of any kind are replaced by a space, so each record stays on
                    // one line.
                    csvRow[col] = csvRow[col].Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
                    // Values containing a comma or a quote are quoted, and quotes already in the
                    // value are doubled, so a value such as a,"b" gives "a,""b""".
                    csvRow[col] = QuoteCsv(csvRow[col]);
                }
                sb.AppendLine(string.Join(",", csvRow));
            }

            Console.Write(sb.ToString());
        }

        private static string QuoteCsv(string value)
        {
            // A value is quoted only if it holds a comma or a double quote: abc stays abc, while
            // say "hi" becomes "say ""hi""". Leading or trailing spaces alone do not cause
            // quoting.
            return value.Contains(",") || value.Contains("\"") ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }
	}
}
