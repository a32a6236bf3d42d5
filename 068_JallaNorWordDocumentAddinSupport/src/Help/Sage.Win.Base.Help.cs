/*
 * Opens a page of a help file through a help provider created with the instance, passing a null
 * owner.
 */
using System.Windows.Forms;

namespace JallaNor.WordDocumentAddinSupport.Help
{
   public class WindowsHelp
   {
      Sage.UI.Help.HelpProvider helpProvider;

      public WindowsHelp()
      {
         helpProvider = new Sage.UI.Help.HelpProvider();
      }

      public void ShowHelp(string helpFile, string helpPage)
      {
         helpProvider.ShowHelpPage(null, helpFile, helpPage);
      }
   }
}
