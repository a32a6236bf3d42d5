namespace JallaNor.WordDocumentAddinSupport.Interfaces
{
   /// <summary>
   /// The file operations the windows perform on templates and documents.
   /// </summary>
   public interface IFileService
   {
      bool Exists(string strFilename);
      void Delete(string strFilename);
      void Copy(string strSourceFilename, string strDestinationFilename);
      void Copy(string strSourceFilename, string strDestinationFilename, bool bOverwrite);
      void TurnOffReadOnly(string strFilename);
   }
}
