/*
 * Contract for storing and reading a document type on a document file and for removing its
 * customization.
 */
namespace JallaNor.WordDocumentAddinSupport.Interfaces
{
   public interface IServerDocumentService
   {
      void SaveDocumentType(string file, string documentType);
      string GetCachedDocumentType(string file);
      void RemoveCustomization(string strDocumentFilename);
   }
}
