using System;
using System.Collections;
using System.IO;
using System.Xml;
using Sage.Configuration;
using Sage.LinkedSourceCodeFiles;
using Sage.LinkedSourceCodeFiles.LS1.ServiceHost;

namespace Sage.ServiceHost
{
  /// <summary>
  /// The service host's own installation work, run by HostInstaller in an isolated application domain: it
  /// writes the type registry (TypeRegistry.dat) from the jallanor.servicehost.typeregistry switch and the
  /// plug-in configuration of the jallanor.servicehost.installplugin switch (its ServerMode and
  /// WorkstationMode elements, as &lt;Name&gt;.dat in the "Server Mode" and "Workstation Mode" folders), and
  /// removes the type registry on uninstall.
  /// </summary>
  internal sealed class HostInstallerImpl : MarshalByRefObject
  {
    public void BeforeInstall(IDictionary parameters, IDictionary state)
    {
      Directory.CreateDirectory(LibraryConstants.LibraryApplicationDataFolder(LibraryManager.SharedConfigLocation));

      string typeRegistry = Unquote(parameters["jallanor.servicehost.typeregistry"]);
      if (typeRegistry.Length > 0)
      {
        XmlDocument document = new XmlDocument();
        document.LoadXml("<TypeRegistry>" + typeRegistry + "</TypeRegistry>");
        CryptoXmlSerializer.EncryptXmlDocumentToBinaryFile(document, CryptoAlgorithm.DES, CryptoConstants.Key, CryptoConstants.IV, TypeRegistry.TypeRegistryFilePath);
      }

      string installPlugin = Unquote(parameters["jallanor.servicehost.installplugin"]);
      if (installPlugin.Length > 0)
      {
        XmlDocument plugin = new XmlDocument();
        plugin.LoadXml(installPlugin);
        string name = plugin.DocumentElement.GetStringAttributeValue("Name") ?? "Plugin";
        WritePluginConfiguration(plugin.DocumentElement.SelectSingleNode("ServerMode"), InternalConfig.ServerModeAppDataFolder, name);
        WritePluginConfiguration(plugin.DocumentElement.SelectSingleNode("WorkstationMode"), InternalConfig.WorkstationModeAppDataFolder, name);
      }
    }

    public void AfterCommit(IDictionary parameters, IDictionary state)
    {
    }

    public void AfterUninstall(IDictionary parameters, IDictionary state)
    {
      if (File.Exists(TypeRegistry.TypeRegistryFilePath))
      {
        File.Delete(TypeRegistry.TypeRegistryFilePath);
      }
    }

    private static void WritePluginConfiguration(XmlNode mode, string folder, string name)
    {
      if (mode != null && mode.FirstChild != null)
      {
        XmlDocument document = new XmlDocument();
        document.AppendChild(document.ImportNode(mode.SelectSingleNode("*"), true));
        Directory.CreateDirectory(folder);
        CryptoXmlSerializer.EncryptXmlDocumentToBinaryFile(document, CryptoAlgorithm.DES, CryptoConstants.Key, CryptoConstants.IV, Path.Combine(folder, name + ".dat"));
      }
    }

    /// <summary>
    /// A switch's value as Host wrote it, "\"...\" ", without its quotes; empty when absent.
    /// </summary>
    private static string Unquote(object value)
    {
      return value == null ? string.Empty : ((string)value).Trim().Trim('"');
    }
  }
}
