/*
 * Carries the dialog result sent with CloseViewEventHandler.
 */
using System;

namespace Sage.Business.Reporting.Events
{
    public class CloseViewEventHandlerArgs : EventArgs
    {
        public bool DialogResult { get; set; }
    }
}
