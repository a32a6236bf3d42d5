/*
 * Event data for ShowHelpEventHandler, naming the help file and the topic to display.
 */
using System;

namespace Sage.Business.Reporting.Events
{
    public class ShowHelpEventHandlerArgs : EventArgs
    {
        public string HelpFilename { get; set; }
        public string HelpTopic { get; set; }
    }

    /// <summary>
    /// Handler for ShowHelp
    /// </summary>
    public delegate void ShowHelpEventHandler(object sender, ShowHelpEventHandlerArgs args);
}
