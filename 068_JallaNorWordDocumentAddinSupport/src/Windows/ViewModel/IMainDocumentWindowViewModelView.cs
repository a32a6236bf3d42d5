using Microsoft.Practices.Unity;

namespace JallaNor.WordDocumentAddinSupport.Windows.ViewModel
{
   /// <summary>
   /// Defines the interface which is to be implemented by a class which is to be a View.
   /// </summary>
   public interface IMainDocumentWindowViewModelView
   {
      void ShowMessage(string message, bool error = false);
      bool ShowPromptMessage(string message, string caption);
      /// <summary>
      /// The container is passed on, so the dialog can resolve its own services from it.
      /// </summary>
      void ShowNewDocumentDialog(UnityContainer container, string fullSelectedTemplateFilename, string userTemplateDirectory);
      void ShowNewTemplateDialog(UnityContainer container, string fullMasterTemplateFilename, string userTemplateDirectory);
      void CloseView();
      void ShowHelp(string helpTopic);
   }
}
