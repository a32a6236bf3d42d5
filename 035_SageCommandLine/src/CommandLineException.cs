/*
 * An exception carrying an error message and optional usage text, with a helper that prints both
 * to the console.
 */
using System;

namespace Sage.CommandLine
{
    public class CommandLineException : Exception
    {
        /// <summary>
        /// Public and writable so that SubCommand.Parses can put its own usage here before
        /// rethrowing.
        /// </summary>
        public string UsageInfo = "";

        public CommandLineException(string message, string usageInfo = "")
            : base(message)
        {
            UsageInfo = usageInfo;
        }

        /// <summary>
        /// Writes the exception message in red and the usage to the console.
        /// </summary>
        public void WriteToConsole()
        {
            // An empty message, as thrown for a help request, skips to the usage text.
            if (!string.IsNullOrWhiteSpace(Message))
            {
                var originalColor = Console.ForegroundColor;
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine(Message);
                Console.ForegroundColor = originalColor;
                Console.WriteLine();
            }

            if (!string.IsNullOrWhiteSpace(UsageInfo))
                Console.WriteLine(UsageInfo);
        }
    }
}
