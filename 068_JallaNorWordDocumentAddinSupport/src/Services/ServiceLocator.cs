using Microsoft.Win32;
using JallaNor.WordIntegration.Interfaces;
using JallaNor.WordDocumentAddinSupport.Interfaces;
using System;
using System.Reflection;

namespace JallaNor.WordDocumentAddinSupport.Services
{
   /// <summary>
   /// Handles returning services from the JallaNor.WordDocumentAddinSupport.
   /// </summary>
   public class ServiceLocator
   {
      /// <summary>
      /// Gets the path to the WordIntegration registry key.
      /// </summary>
      private static string WordIntegrationRegistryKeyPath
      {
         get { return @"SOFTWARE\Sage\LS1\WordIntegration"; }
      }

      /// <summary>
      /// Gets the type name from a custom integration.
      /// </summary>
      private static string ServiceLocatorTypeName
      {
         get { return "Sage.ELNETIA.WordIntegration.ServiceLocator"; }
      }

      /// <summary>
      /// Gets the assembly from the given custom integration.
      /// </summary>
      private string GetAssemblyForDocumentType(string strDocumentType)
      {
         // Missing key, missing value, or any registry error all come back as empty, which
         // GetService treats as service not found. If the value does not exist, GetValue returns
         // null.
         string strReturn = "";

         try
         {
            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(WordIntegrationRegistryKeyPath);

            if (registryKey != null)
            {
               strReturn = (string)registryKey.GetValue(strDocumentType);
            }
         }
         catch
         {
            // Any exception returns an empty string.
         }
         return strReturn;
      }

      /// <summary>
      /// Returns an instance of an implementing class for service type specified.
      /// </summary>
      /// <typeparam name="T">The interface for the service to get an instance of.</typeparam>
      /// <param name="strDocumentType">The entity that this serivce will be used for.</param>
      /// <returns>The service. Or null if the serivce could not be found.</returns>
      public T GetService<T>(string strDocumentType)
      {
         T serviceLocator = default(T);
         Type serviceInterface = typeof(T);

         // The three built-in services are created directly, and strDocumentType is ignored for
         // them.
         if (serviceInterface == typeof(IFileService))
         {
            serviceLocator = (T)(IFileService)new FileService();
         }
         else if (serviceInterface == typeof(IServerDocumentService))
         {
            serviceLocator = (T)(IServerDocumentService)new ServerDocumentService.ServerDocumentService();
         }
         else if (serviceInterface == typeof(IWordProcessService))
         {
            serviceLocator = (T)(IWordProcessService)new WordProcessService();
         }
         else
         {
            // Any other interface is resolved through the assembly registered under the document
            // type's name.
            string assembly = GetAssemblyForDocumentType(strDocumentType);
            if (!string.IsNullOrEmpty(assembly))
            {
               // A %SAGE_SANDBOX% token in the registered path is replaced with that environment
               // variable. If the variable is not set, Replace gets null and the token is removed.
               string envVariable = string.Format("%{0}%", "SAGE_SANDBOX");
               if (assembly.Contains(envVariable))
               {
                  assembly = assembly.Replace(envVariable, Environment.GetEnvironmentVariable("SAGE_SANDBOX"));
               }
               Assembly addInAssembly = Assembly.LoadFrom(assembly);

               // The loaded assembly must contain a type with exactly this full name that
               // implements IServiceLocator; otherwise this throws instead of returning null.
               serviceLocator = (T) ((IServiceLocator) (Activator.CreateInstance(addInAssembly.GetType(ServiceLocatorTypeName)))).GetService(serviceInterface, strDocumentType);
            }
         }

         return serviceLocator;
      }
   }
}
