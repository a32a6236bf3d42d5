using JallaNor.WordDocumentAddinSupport.Interfaces;
using JallaNor.WordDocumentAddinSupport.WordDocuments;

namespace VelreLor.WordDocumentPlugin.Services
{
	/// <summary>
	/// ELNETIA300 specific implementation for getting the document paths, which is a service that
	/// Word Document Commands needs to work successfully.
	/// </summary>
	public class ELNETIA300WordPluginPathsService : IWordIntegrationPaths
	{
		/// <summary>
		/// Creates a new ELNETIA300WordPluginPathsService for use with any Word Document Command functions.
		/// </summary>
		public ELNETIA300WordPluginPathsService()
		{
		}

		/// <summary>The shared directory on the server.</summary>
		public string ServerSharedDirectory => DocumentPaths.ServerSharedDirectory;

		/// <summary>
		/// The full filename of the master template.
		/// </summary>
		public string FullMasterTemplateFilename => DocumentPaths.FullMasterTemplateFilename;

		/// <summary>
		/// The user template directory is a writable directory on the server for a company.
		/// </summary>
		public string UserTemplateDirectory => DocumentPaths.UserTemplateDirectory;
	}
}
