/*
 * Handler signatures for the close-view, select-item and show-help events, each pairing a sender
 * with its own event-args class.
 */
namespace JallaNor.WordDocumentAddinSupport.Events
{
   public delegate void CloseViewEventHandler(object sender, CloseViewEventHandlerArgs e);
   public delegate void SelectItemEventHandler(object sender, SelectItemEventHandlerArgs e);
   public delegate void ShowHelpEventHandler(object sender, ShowHelpEventHandlerArgs e);
}
