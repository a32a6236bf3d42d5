/*
 * Read-only contract giving the server shared directory, the full master template filename and the
 * user template directory.
 */
namespace JallaNor.WordDocumentAddinSupport.Interfaces
{
   public interface IWordIntegrationPaths
   {
      string ServerSharedDirectory { get; }
      string FullMasterTemplateFilename { get; }
      string UserTemplateDirectory { get; }
   }
}
