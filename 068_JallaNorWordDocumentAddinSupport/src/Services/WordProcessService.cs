using JallaNor.WordDocumentAddinSupport.Interfaces;
using System;
using System.Diagnostics;

namespace JallaNor.WordDocumentAddinSupport.Services
{
   /// <summary>
   /// Handles the starting of a word document in different changes
   /// </summary>
   public class WordProcessService : IWordProcessService
   {
      /// <summary>
      /// Launches a template the have the right command line switches used
      /// </summary>
      /// <param name="strDocumentFilename">The full path to the template</param>
      /// <param name="strContextInformation">The value to place into the WordIntegrationContext</param>
      public void StartTemplate(string strDocumentFilename, string strContextInformation)
      {
         // Put the seriaized ContextInformation structure into the WordIntegrationContext environment variable
         Environment.SetEnvironmentVariable("WordIntegrationContext", strContextInformation);

         // The context reaches the new Word process only through the environment, because the
         // child process inherits variables set just before Process.Start. The path is wrapped in
         // quotes so paths with spaces stay one argument.
         Process.Start("WinWord", "/q \"" + strDocumentFilename + "\"");
      }

      public void StartDocument(string wordDocPath)
      {
         // Opens the document with the shell's default handler for its file type.
         Process.Start(wordDocPath);
      }
   }
}
