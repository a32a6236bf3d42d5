/*
 * Reads the service host's type registry, a DES-encrypted TypeRegistry.dat in the versioned
 * application data folder. The file is decrypted into an XML document, and the code exposes the
 * type factories under its ServiceHost element and the base64 install bytes. Nothing is cached, so
 * every property access or lookup opens and decrypts the file again. IsConfigured reports whether
 * the file exists and contains both factories the host needs.
 */
using System;
using System.IO;
using System.Xml;
using Sage.Activation;
using Sage.Configuration;
using Sage.Diagnostics;
using System.Security.Cryptography;
using System.Globalization;
using Sage.ServiceHost;


namespace Sage.LinkedSourceCodeFiles.LS1.ServiceHost
{

    static class TypeRegistry
	{
		/// <summary>
		/// Builds a new reader on each access and returns null when the document has no ServiceHost
		/// element.
		/// </summary>
		public static TypeFactoryReader ServiceHostTypeFactoryReader
		{
			get { return CreateTypeFactoryReader("ServiceHost"); }
		}

		public static string TypeRegistryFilePath
		{
			get { return Path.Combine(LibraryConstants.LibraryApplicationDataFolder(LibraryManager.SharedConfigLocation), "TypeRegistry.dat"); }
		}

		public static bool IsConfigured
		{
			get
			{
				// Any failure counts as not configured rather than being thrown. This includes a
				// missing folder or file, a failed decryption, or a null reader when the
				// ServiceHost element is absent.
				bool isConfigured = false;
				try
				{
					if (File.Exists(TypeRegistryFilePath) &&
						GetServiceHostTypeFactoryForLookup("IServiceHostConfiguration") != null &&
						GetServiceHostTypeFactoryForLookup("IServerModeHostLocator") != null)
					{
						isConfigured = true;
					}
				}
				catch (Exception)
				{
				}


				return isConfigured;
			}
		}

		/// <summary>
		/// Returns null when there is no InstallBytes node. A value attribute that is not valid
		/// base64 makes Convert.FromBase64String throw a FormatException.
		/// </summary>
		public static byte[] InstallBytes
		{
			get
			{
				byte[] installBytes = null;

				XmlNode installBytesNode = TypeRegistryXmlDocument.SelectSingleNode(@"//TypeRegistry/InstallBytes");
				if (installBytesNode != null)
					installBytes = Convert.FromBase64String(installBytesNode.GetStringAttributeValue("value"));

				return installBytes;
			}
		}



		/// <summary>
		/// Each call decrypts the registry again. It throws if the ServiceHost element is missing,
		/// and the cast fails if the stored entry is not a TypeFactory.
		/// </summary>
		public static TypeFactory GetServiceHostTypeFactoryForLookup(string typeLookup)
		{
			return (TypeFactory)ServiceHostTypeFactoryReader.TypeFactoriesByTypeLookup[typeLookup];
		}



		/// <summary>
		/// The directory is checked first so that its absence is reported with the folder path. A
		/// missing file or a failed decryption is rethrown as ServiceHostConfigurationException,
		/// and any other exception passes through unchanged.
		/// </summary>
		private static XmlDocument TypeRegistryXmlDocument
		{
			get
			{
				XmlDocument typeRegistryDocument = null;
				string applicationDataFolder = LibraryConstants.LibraryApplicationDataFolder(LibraryManager.SharedConfigLocation);

				// check if shared config folder exists, if not typeregistry wasn't configured to run locally, fail
				if (!Directory.Exists(applicationDataFolder))
					throw new TypeReaderException(string.Format(CultureInfo.InvariantCulture, "Type registry could not be populated, directory '{0}' not found.", applicationDataFolder));

				try
				{
					typeRegistryDocument = CryptoXmlSerializer.DecryptBinaryFileToXmlDocument(TypeRegistryFilePath, CryptoAlgorithm.DES, CryptoConstants.Key, CryptoConstants.IV);
				}
				catch (FileNotFoundException)		// if file not found
				{
					throw new ServiceHostConfigurationException("TypeRegistry.dat could not be found.");
				}
				catch (CryptographicException)		// if meta data doesn't match actual data
				{
					throw new ServiceHostConfigurationException("TypeRegistry.dat is invalid.");
				}

				return typeRegistryDocument;
			}
		}


		/// <summary>
		/// An elementName of "ServiceHost" selects //TypeRegistry/ServiceHost, and the method
		/// returns null if that node is absent.
		/// </summary>
		private static TypeFactoryReader CreateTypeFactoryReader(string elementName)
		{
			TypeFactoryReader factoryReader = null;

			// select xml node, specific to type, i.e. //TypeRegistry/PayClasses
			XmlNode typeNode = TypeRegistryXmlDocument.SelectSingleNode(string.Format(CultureInfo.InvariantCulture, "//TypeRegistry/{0}", elementName));
			if (typeNode != null)
				factoryReader = new TypeFactoryReader(typeNode);

			return factoryReader;
		}
	}
}
