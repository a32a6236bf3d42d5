namespace JallaNor.WordDocumentAddinSupport.Interfaces
{
   /// <summary>
   /// Handles the starting of a word document in different changes
   /// </summary>
   public interface IWordProcessService
   {
      /// <summary>
      /// Launches a template the have the right command line switches used
      /// </summary>
      /// <param name="strDocumentFilename">The full path to the template</param>
      /// <param name="strContextInformation">The value to place into the WordIntegrationContext</param>
      void StartTemplate(string strDocumentFilename, string strContextInformation);

      /// <summary>
      /// Launches a word document
      /// </summary>
      /// <param name="wordDocPath">The full path to the document</param>
      void StartDocument(string wordDocPath);
   }
}
