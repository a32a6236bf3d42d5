/*
 * Maps a requested service interface to an ELNETIA300 implementation, creating a new instance on
 * every call: the paths service for IWordIntegrationPaths and the data service for
 * IWordPluginDataService.
 */
using JallaNor.WordIntegration.Interfaces;
using JallaNor.WordDocumentAddinSupport.Interfaces;
using VelreLor.WordDocumentPlugin.Services;
using System;

namespace Sage.ELNETIA.WordIntegration
{
    public class ServiceLocator : IServiceLocator
    {
        public ServiceLocator()
        {
        }

        public object GetService(Type tServiceType, string strDocumentType)
        {
            object objService = null;

            if (tServiceType == typeof(IWordIntegrationPaths))
            {
                objService = new ELNETIA300WordPluginPathsService();
            }
            else if (tServiceType == typeof(IWordPluginDataService))
            {
                objService = new ELNETIA300WordPluginDataService();
            }

            // strDocumentType is not consulted, and any other requested type returns null.
            return objService;
        }
    }


}
