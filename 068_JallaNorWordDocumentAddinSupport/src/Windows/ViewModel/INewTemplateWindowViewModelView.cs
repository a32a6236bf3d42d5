namespace JallaNor.WordDocumentAddinSupport.Windows.ViewModel
{
   /// <summary>
   /// Defines the interface which is to be implemented by a class which is to be a View.
   /// </summary>
   public interface INewTemplateWindowViewModelView
   {
      /// <summary>
      /// A view used by the new-template window's view model.
      /// </summary>
      void ShowMessage(string message, bool error = false);
      bool ShowPromptMessage(string message, string caption);
      void CloseView();
      void ShowHelp(string helpTopic);
   }
}
