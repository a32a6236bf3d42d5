/*
 * Event data carrying the help topic a listener should show.
 */
using System;

namespace JallaNor.WordDocumentAddinSupport.Events
{
   public class ShowHelpEventHandlerArgs : EventArgs
   {
      public string HelpTopic { get; set; }
   }
}
