using System;

namespace JallaNor.WordIntegration.Interfaces
{
   /// <summary>
   /// A document type's plug-in entry: gives its implementation of a service interface.
   /// </summary>
   public interface IServiceLocator
   {
      object GetService(Type serviceType, string strDocumentType);
   }
}
