/*
 * Abstract base for commands driven by a CoreParser: it holds the parser, an exit code and an exit
 * message, and exposes Execute as the single entry point. Execute runs the subclass's ExecFunct,
 * and any exception escaping it becomes exit code -1 with the exception's message, an error trace
 * line and a false return. Subclasses report results through SetExitCode and SetExitCodeMessage,
 * list their argument names in ArgNames, and can show text through ShowConsoleDlg.
 */
using System;

using System.Collections.Specialized;

using System.Windows.Forms;

using Sage.Parser;

using Sage.DataMgmtCommon.Interfaces;

using Sage.DataMgmtCommon.Plugin;

using Sage.DataMgmtCommon.Exceptions;

using Sage.Diagnostics;



namespace Sage.DataMgmtCommon.Commands
{

    public abstract class BaseCommand
    {

        private CoreParser m_parser;

        private int m_exitCode;
        private string m_exitCodeMessage = "";



        public BaseCommand(CoreParser parser)
        {

            if (parser == null)
            {

                throw new ArgumentNullException("parser");

            }



            m_parser = parser;

        }



        protected CoreParser Parser
        {

            get
            {

                return m_parser;

            }

        }

        protected void SetExitCode(int exitCode)
        {
            m_exitCode = exitCode;
        }

        protected void SetExitCodeMessage(string message)
        {
            m_exitCodeMessage = message;
        }

        protected void ShowConsoleDlg(string title, StringCollection text)
        {
            // The null check must come first, because unboxing a null argument value to bool would
            // throw; when the interactive argument is present and true, no dialog is shown.
            if ((Parser[StandardCommandArgs.InteractiveArgName] != null) && (bool)Parser[StandardCommandArgs.InteractiveArgName])
            {
                return;
            }

            // The factory may supply no diagnostic GUI, and then the text is silently not shown.
            IDiagnosticGui gui = PluginMgrFactory.Factory.FireRequestDiagnosticGui();
            if (gui != null)
            {
                gui.ShowDiagnosticWindow(title, text);
            }
        }

        public abstract StringCollection ArgNames
        {
            get;
        }


        public int ExitCode
        {

            get
            {

                return m_exitCode;

            }

        }

        public string ExitCodeMessage
        {

            get
            {

                return m_exitCodeMessage;

            }

        }

        /// <summary>
        /// The exit code is not reset here, so on a normal return it holds whatever ExecFunct set,
        /// or 0 if it set nothing.
        /// </summary>
        public bool Execute()
        {

            try
            {

                return ExecFunct();

            }

            catch (Exception exc)
            {

                // Only exceptions that ExecFunct lets escape reach this path, so subclasses that
                // catch their own errors never produce -1.
                SetExitCode(-1);
                SetExitCodeMessage(exc.Message);

                ErrorTrace.WriteLine(this, exc.Message);

            }



            return false;

        }



        protected abstract bool ExecFunct();



    }

}
