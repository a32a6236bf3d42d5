using JallaNor.WordDocumentAddinSupport.Interfaces;
using System.IO;

namespace JallaNor.WordDocumentAddinSupport.Services
{
   /// <summary>
   /// The file operations on the local file system.
   /// </summary>
   public class FileService : IFileService
   {
      public bool Exists(string strFilename)
      {
         return File.Exists(strFilename);
      }

      public void Delete(string strFilename)
      {
         File.Delete(strFilename);
      }

      public void Copy(string strSourceFilename, string strDestinationFilename)
      {
         File.Copy(strSourceFilename, strDestinationFilename);
      }

      public void Copy(string strSourceFilename, string strDestinationFilename, bool bOverwrite)
      {
         File.Copy(strSourceFilename, strDestinationFilename, bOverwrite);
      }

      /// <summary>
      /// Clears the read-only attribute, so a copied template can be written.
      /// </summary>
      public void TurnOffReadOnly(string strFilename)
      {
         File.SetAttributes(strFilename, File.GetAttributes(strFilename) & ~FileAttributes.ReadOnly);
      }
   }
}
