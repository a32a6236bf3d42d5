/*
 * Sends warning and error entries for the SMTP send component to a log target through a Sage
 * message board. Each public Error or Warn call passes a severity to LogMessage, which wraps the
 * message and details in CDATA, prepends the security and connection XML from LibraryInformation,
 * and sends a CreateCoreDataLogEntry message. The board is built on the first send, with its
 * routing catalog loaded from a resolved shared path, and later calls reuse it.
 */
using System;
using Sage.Configuration;
using Sage.Diagnostics;
using Sage.Messaging;
using MessageBoardFactory = Sage.Messaging.MessageBoardFactory;

namespace Sage.Business.MINOVIO.SMTPSend
{
    public class Logger
    {
        /// <summary>
        /// Routing catalog that MessageBoard loads once, after PathRegistrar.ResolveUrl turns this
        /// special path into a real location.
        /// </summary>
        private const string LogTargetPath = "specialpath://librarymanager.SharedConfigLocation/Solvinor Office/9.5/Shared/Config/RoutingCatalogs/Common/CommonMessageTargets.xml";

        private static IMessageBoard _msgBoard;

        //Create the message board for sending a message out.
        private static IMessageBoard MessageBoard
        {
            get
            {
                // The board and its catalog are set up only on first use, so later sends skip the
                // file load.
                if (_msgBoard == null)
                {
                    _msgBoard = MessageBoardFactory.CreateMessageBoardFromDefaultCatalogFile();
                    _msgBoard.RoutingCatalogPersist.LoadFrom(PathRegistrar.ResolveUrl(LogTargetPath));
                }

                return _msgBoard;
            }
        }

        private Logger()
        {
        }

        #region Extended Methods

        /// <summary>
        /// Returns sibling elements with no root and inserts the values as they are, so callers
        /// must wrap text in CDATA first; for example, severity "Error" gives
        /// "&lt;LogSeverity&gt;Error&lt;/LogSeverity&gt;".
        /// </summary>
        private static string ExtendedLogXMLContents(string message, string type, string severity, string task, string details)
        {
            return
                String.Format("<LogMessage>{0}</LogMessage><LogType>{1}</LogType><LogSeverity>{2}</LogSeverity><LogTask>{3}</LogTask><LogDetails>{4}</LogDetails>", message, type, severity, task, details);
        }

        private static void LogMessage(string severity, string message, string details)
        {
            try
            {
                // A null message throws here, and the empty catch below swallows it, so no entry
                // is sent.
                ArgumentValidator.ValidateNonNullReference(message, "Message", typeof(Logger).Name);

                string extendedInfo = LibraryInformation.GetLibraryInformation("", "", "QLM", "false");

                message = MakeCDataString(message);
                details = MakeCDataString(details);

                MessageTypeDescriptor msg = new MessageTypeDescriptor("CreateCoreDataLogEntry");
                // Task is fixed to "SMTP Send", and a null details becomes an empty LogDetails
                // element because String.Format writes null as empty text.
                msg.ExtendedXml = extendedInfo + ExtendedLogXMLContents(message, "Application", severity,"SMTP Send",details);
                MessageBoard.SendMessage(msg.Xml, new IntPtr(0));
            }
            catch (Exception)
            {
            }
        }

        #endregion



        /// <summary>
        /// Null or empty text is returned unchanged, because wrapping it would add an empty CDATA
        /// section.
        /// </summary>
        private static string MakeCDataString(string message)
        {
            if (!String.IsNullOrEmpty(message))
            {
                message = message.Insert(0, Resources.CDataBegin);
                message = message.Insert(message.Length, Resources.CDataEnd);
            }
            return message;
        }

        public static void Debug(string message)
        {
        }


        public static void Debug(string message, Exception exception)
        {
        }

        /// <summary>
        /// Logs an error message.
        /// </summary>
        /// <param name="message">A message that clearly indetifies this error.</param>
        public static void Error(string message)
        {
            LogMessage("Error", message, null);
        }

        /// <summary>
        /// Logs an error message.
        /// </summary>
        /// <param name="message">A message that clearly indetifies this error.</param>
        /// <param name="exception">The exception which caused the error.</param>
        public static void Error(string message, Exception exception)
        {
            LogMessage("Error", message, exception.ToString());
        }

        public static void Warn(string message)
        {
            LogMessage("Warning", message, null);
        }

        public static void Warn(string message, Exception exception)
        {
            LogMessage("Warning", message, exception.ToString());
        }
    }
}
