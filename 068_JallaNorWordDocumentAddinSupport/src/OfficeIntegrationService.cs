using Microsoft.Win32;

namespace JallaNor.WordDocumentAddinSupport
{
   /// <summary>
   /// Makes Word trust a folder, so templates in it open with their add-in: the folder is written as a
   /// trusted location of the user's Word settings, under the given description.
   /// </summary>
   public static class OfficeIntegrationService
   {
      private const string TrustedLocationsKeyPath = @"Software\Microsoft\Office\16.0\Word\Security\Trusted Locations\";

      public static string TemplateFolderLocationDescription
      {
         get { return "Word Integration Templates"; }
      }

      public static void EnsureFolderIsTrusted(string strFolder, string strDescription)
      {
         if (string.IsNullOrEmpty(strFolder))
         {
            return;
         }
         using (RegistryKey key = Registry.CurrentUser.CreateSubKey(TrustedLocationsKeyPath + strDescription))
         {
            key.SetValue("Path", strFolder);
            key.SetValue("Description", strDescription);
         }
      }
   }
}
