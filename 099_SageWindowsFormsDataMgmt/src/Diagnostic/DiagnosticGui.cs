using System.Collections.Specialized;

namespace Sage.Windows.Forms.DataMgmt.Diagnostic
{
    public class DiagnosticGui : Sage.DataMgmtCommon.Interfaces.IDiagnosticGui
    {
        #region Public Methods
        /// <summary>
        /// Shows the diagnostic window with the specified title and text.
        /// </summary>
        /// <param name="title">The window title.</param>
        /// <param name="text">The diagnostic log.</param>
        public void ShowDiagnosticWindow(string title, StringCollection text)
        {
            // The log lines are added before the dialog is posted, so the window opens with the
            // full log already listed.
            OutputConsoleDlg dlg = new OutputConsoleDlg();

            // Set up the window
            Sage.Windows.Forms.DataMgmt.Utils.FormInvoker.SetupForm(title, dlg);

            // Add text to display
            foreach (string msg in text)
            {
                // Lines are shown in the order the collection enumerates them; a null collection
                // throws here.
                dlg.AddMessage(msg);
            }

            // Show window
            Sage.Windows.Forms.DataMgmt.Utils.FormInvoker.PostSafeDialog(dlg);
        }
        #endregion
    }
}
