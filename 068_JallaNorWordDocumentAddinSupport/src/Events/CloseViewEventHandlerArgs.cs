/*
 * Event data carrying a true or false dialog result when a view closes.
 */
using System;

namespace JallaNor.WordDocumentAddinSupport.Events
{
   public class CloseViewEventHandlerArgs : EventArgs
   {
      public bool DialogResult { get; set; }
   }
}
