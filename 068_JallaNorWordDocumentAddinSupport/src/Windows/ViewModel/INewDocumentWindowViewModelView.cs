using System.Windows;

namespace JallaNor.WordDocumentAddinSupport.Windows.ViewModel
{
   /// <summary>
   /// Defines the interface which is to be implemented by a class which is to be a View.
   /// </summary>
   public interface INewDocumentWindowViewModelView
   {
      /// <summary>
      /// A view used by the new-document window's view model.
      /// </summary>
      void ShowMessage(string message, bool error = false);
      bool ShowPromptMessage(string message, string caption, System.Windows.MessageBoxImage icon);
      void ShowBrowseFilenameDialog(string dataFolder);
      void CloseView();
      void ShowHelp(string helpTopic);
   }
}
