using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces;
using Sage.MINOVIO.CloudIntegration.Common;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Sage.MINOVIO.CloudIntegration
{
    /// <summary>
    /// Utility class used to log trace output related to webservice calls. In particular, this class captures
    /// timing information between when a method was called and when that method is complete. In addition, the class
    /// outputs user input and the output sent back to Sage300ELNETIA connector. The level of detail captured by this
    /// utility can be adjusted at runtime to override what is in the config file.
    /// </summary>
    internal class TraceHelper
    {
        #region Private fields
        private string _context;

        private Stopwatch _elapsedTime = new Stopwatch();

        private readonly string linePrefix= "[SCA] ";

        /// <summary>
        /// HACK. This exists to control whether the "File ... was found" message is printed to the trace.
        /// This was added as a convenient way to reduce noise in the trace output. It's a hack because
        /// the resolution is at the end of each web service call.
        /// </summary>
        private bool _fileFoundMessageDisplayed;
        #endregion

        /// <summary>
        /// Constructor. Marks the beginning of new tracing for a webservice call
        /// </summary>
        /// <param name="user">User used to make the call</param>
        /// <param name="dataFolder">Data folder / connection name targeted by the call</param>
        /// <param name="context">Name of the webservice call</param>
        public TraceHelper(string user, string dataFolder, string context)
        {
            _context = context;

            _elapsedTime.Start();

            // DateTime.Now is local time, so trace timestamps follow the server's time zone.
            WriteLine("Sage300ELNETIA Plugin - " + context + "   " + DateTime.Now.ToString());
            WriteLine("--user: " + user);
            WriteLine("--data folder: " + dataFolder);
        }

        /// <summary>
        /// Writes a single line to the trace
        /// </summary>
        /// <param name="line"></param>
        public void WriteLine(string line)
        {
            // Every line gets the "[SCA] " prefix, so plug-in output can be filtered out of a
            // shared trace.
            Trace.WriteLine(linePrefix + line);
        }

        /// <summary>
        /// Writes a multi-lined trace that represents an instance of one of the cloud interface
        /// entities, e.g., one of the entities passed as input or output of a webservice call
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        public void Print<T>(T entity, string context)
        {
            // VerboseMode checks the disk on every call, so creating or deleting the marker file
            // takes effect from the next Print without a restart.
            if (VerboseMode)
            {
                if (!string.IsNullOrEmpty(context))
                {
                    WriteLine(context);
                }

                PrintPrivate<T>(entity);
            }
        }

        /// <summary>
        /// Same as the other overload except context arg is omitted 
        /// </summary>
        public void Print<T>(T entity)
        {
            if (VerboseMode)
            {
                PrintPrivate<T>(entity);
            }
        }

        /// <summary>
        /// Common code consolidated out of the two public "Print" methods.
        /// </summary>
        private void PrintPrivate<T>(T entity)
        {
            string entityText = OutputText.Generate<T>(entity);
            // Only "\r\n" separates lines here; a bare "\n" inside the generated text stays within
            // one trace line.
            foreach (string line in entityText.Split(new string[] { "\r\n" }, StringSplitOptions.None))
            {
                WriteLine(line);
            }
        }

        /// <summary>
        /// Marks completion of a webservice call. This is used prior to returning to SCA and will output
        /// any data contract objects being returned to SCA.
        /// </summary>
        public void Done<T>(T entity)
        {
            // Timing is written before the returned data so the measured time leaves out the cost
            // of printing it.
            DoneCommon();
            Print<T>(entity, "Data returned to SCA:");
        }

        /// <summary>
        /// Specialized version of Done for use with version 19.x post entry response data contracts.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="postEntryResponse"></param>
        public void Done<T>(PostEntryResponse<T> postEntryResponse)
        {
            // This overload is picked over the generic one for PostEntryResponse arguments, though
            // both end in the same Print call.
            DoneCommon();
            Print<PostEntryResponse<T>>(postEntryResponse, "Data returned to SCA:");
        }

        /// <summary>
        /// Checks availability of a "marker" file that determines whether additional trace ouput should occur. 
        /// This allows detailed trace output to be turned on without requiring restart of the integration service
        /// or cloud connector.
        /// </summary>
        private bool VerboseMode
        {
            get
            {
                // Get the directory path of the current plugin
                string fullname = System.Reflection.Assembly.GetExecutingAssembly().Location;
                string directory = System.IO.Path.GetDirectoryName(fullname);
                string filePath = System.IO.Path.Combine(directory, "SCA-Verbose.txt");

                bool isVerbose = System.IO.File.Exists(filePath);

                // The found or not found message is written once per helper instance until
                // DoneCommon clears the flag, so a call with many Print steps reports the file
                // state once.
                if (!_fileFoundMessageDisplayed)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("File ").Append(filePath).Append(" was ");
                    if (!isVerbose)
                    {
                        sb.Append("NOT ");
                    }
                    sb.Append("found.");
                    WriteLine(sb.ToString());

                    // If the "marker" file wasn't found, make an extra trace entry to explain
                    // what it's for and how to use it.
                    if (!isVerbose)
                    {
                        // This hint appears only when the file is missing, telling whoever reads
                        // the trace how to turn on data output.
                        WriteLine("Create this file to enable output of data exchanged between SCA and Sage300ELNETIA plugin.");
                    }

                    _fileFoundMessageDisplayed = true;
                }

                return isVerbose;
            }
        }

        /// <summary>
        /// Common code consolidated out of the two public "Done" methods.
        /// </summary>
        private void DoneCommon()
        {
            // Stopping here fixes the elapsed time; a second Done would report the same duration
            // again.
            _elapsedTime.Stop();

            WriteLine("--" + _context + " completed in " + _elapsedTime.Elapsed.ToString());

            // HACK. Reset this flag so that the "File ... was found" message will display again
            // during the next webservice call.
            _fileFoundMessageDisplayed = false;
        }        
    }
}
