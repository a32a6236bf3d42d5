/*
 * Event data naming the list, source or destination, where an item was selected, and that item's
 * index.
 */
using System;

namespace JallaNor.WordDocumentAddinSupport.Events
{
   public class SelectItemEventHandlerArgs : EventArgs
   {
      public enum ListType
      {
         Source,
         Destination
      }

      public ListType List { get; set; }
      public int ItemIndex { get; set; }
   }
}
