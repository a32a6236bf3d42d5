using System.Xml.XPath;

using DocumentFormat.OpenXml.Packaging;

using Microsoft.VisualStudio.Tools.Applications;

using JallaNor.WordDocumentAddinSupport.Extensions;

namespace JallaNor.WordDocumentAddinSupport.Services.ServerDocumentService
{
   /// <summary>
   /// Reads and writes the document type as a custom property of the document file.
   /// </summary>
   public class ServerDocumentService : Interfaces.IServerDocumentService
   {
      /// <summary>
      /// The property name of the custom property used to store the solution id in a word document.
      /// </summary>
      public static string SolutionIDPropertyName
      {
         get { return "Solution ID"; }
      }

      /// <summary>
      /// The property name of the custom property used to store the document type in a word document.
      /// </summary>
      public static string DocumentTypePropertyName
      {
         // Reads and writes must use the same property name, or documents saved earlier will no
         // longer show their document type.
         get { return "JallaNor.WordDocumentAddin.DocumentType"; }
      }

      /// <summary>
      /// Saves the document type as a custom document property in the document on the server.
      /// </summary>
      /// <param name="file"></param>
      /// <param name="documentType"></param>
      public void SaveDocumentType(string file, string documentType)
      {
         JallaNor.WordDocumentAddinSupport.WordDocuments.DocumentHelper.SetCustomPropertyValue(file, DocumentTypePropertyName, documentType);
      }

      /// <summary>
      /// Gets the cached document type from the document on the server.
      /// </summary>
      /// <param name="file"></param>
      /// <returns>Cached document type</returns>
      public string GetCachedDocumentType(string file)
      {
         return JallaNor.WordDocumentAddinSupport.WordDocuments.DocumentHelper.GetCustomPropertyValue(file, DocumentTypePropertyName);
      }

      /// <summary>
      /// Removes the customization from the html file location.
      /// </summary>
      /// <param name="strDocumentFilename"></param>
      public void RemoveCustomization(string strDocumentFilename)
      {
         // Removes the Visual Studio Tools for Office customization from the file.
         ServerDocument.RemoveCustomization(strDocumentFilename);
      }
   }
}
