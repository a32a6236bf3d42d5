/*
 * Registers Windows event log sources under the log named by Strings.LogName and records progress
 * in a text file in the user's TEMP folder. Main creates the log if it is missing and sets it to
 * overwrite old entries. It then ensures the exception source exists and registers every missing
 * source listed in an XML file whose directory comes from the registry. Each registration goes
 * through CreateEventSource, which writes to logFile, so logFile is opened first and closed last.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;

using Sage.MINOVIO.RentaTia.Internal;

namespace Sage.MINOVIO.RentaTia
{
    class RentaTia
    {
        /// <summary>
        /// Shared by Main and CreateEventSource; valid only between its creation and Close in Main.
        /// </summary>
        private static TextWriter logFile;

        static void Main(string[] args)
        {
            // This StreamWriter constructor overwrites an existing file, so each run replaces the
            // previous run's log.
            logFile = new StreamWriter(Environment.GetEnvironmentVariable("TEMP", EnvironmentVariableTarget.User) + "\\SageEventLogCreation.log");
            logFile.WriteLine("Process started: {0}", DateTime.Now);

            try
            {
                if (!EventLog.Exists(Strings.LogName))
                {
                    // Registering a source to a log that does not yet exist also creates that log.
                    CreateEventSource(Strings.DefaultSource, string.Format(Strings.CreatingLog, Strings.LogName));

                    EventLog tempLog = new EventLog(Strings.LogName);
                    // Only the overflow action changes; the retention argument just reuses the
                    // log's current value.
                    tempLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, tempLog.MinimumRetentionDays);
                    logFile.WriteLine(Strings.SettingOverflowPolicy, Strings.LogName);
                }

                if (!EventLog.SourceExists(Strings.DefaultSourceException))
                {
                    CreateEventSource(Strings.DefaultSourceException, string.Format(Strings.CreatingSource, Strings.DefaultSourceException));
                }

                // Tries SolvinorSubKey first and falls back to WoWSolvinorSubKey. If neither
                // opens, no extra sources are registered, but the run still logs success.
                var regSubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Strings.SolvinorSubKey);

                if (regSubKey == null)
                {
                    regSubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Strings.WoWSolvinorSubKey);
                }

                if (regSubKey != null)
                {
                    // The registry value is joined directly to the file name, so it must end with
                    // a path separator. A missing value leaves only the file name, which resolves
                    // against the working directory.
                    string configFile = regSubKey.GetValue(Strings.SharedDirectory, "").ToString() + Strings.EventLogSources;

                    if (File.Exists(configFile))
                    {
                        string tempValue = string.Empty;

                        XmlReaderSettings readerSettings = new XmlReaderSettings();
                        // Fragment conformance allows several top-level elements without a single
                        // root.
                        readerSettings.ConformanceLevel = ConformanceLevel.Fragment;
                        readerSettings.IgnoreWhitespace = true;
                        readerSettings.IgnoreComments = true;

                        XmlReader reader = XmlReader.Create(configFile, readerSettings);

                        while (!reader.EOF)
                        {
                            if (reader.NodeType == XmlNodeType.Element && reader.Name == "EventLogSource")
                            {
                                tempValue = reader.GetAttribute("Name");

                                // Names that are already registered are skipped, so duplicates in
                                // the file cause no error.
                                if (!EventLog.SourceExists(tempValue))
                                {
                                    CreateEventSource(tempValue, string.Format(Strings.CreatingSource, tempValue));
                                }
                            }

                            reader.Read();
                        }
                    }
                }

                logFile.WriteLine(Strings.CreationSuccess, Strings.LogName);
            }
            catch (SystemException e)
            {
                // The first failure stops all later registrations, but the end time is still
                // written and the file is closed.
                logFile.WriteLine(Strings.CreationFailure, e.Message);
            }

            logFile.WriteLine("Process ended: {0}", DateTime.Now);
            logFile.Flush();
            logFile.Close();
        }

        private static void CreateEventSource(string sourceName, string logMessage)
        {
            // The message is written only after registration returns, so a failed registration
            // leaves no entry.
            EventLog.CreateEventSource(sourceName, Strings.LogName);
            logFile.WriteLine(logMessage);
        }
    }
}
