using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;

namespace Sage.LinkedSourceCodeFiles
{
  /// <summary>
  /// Reads the service host's configuration file: the plug-in configuration to install and the type
  /// registry entries, e.g.
  /// &lt;ServiceHostConfiguration&gt;
  ///   &lt;InstallPlugin Name="Messaging"&gt;&lt;WorkstationMode&gt;&lt;PluginServices&gt;...&lt;/PluginServices&gt;&lt;/WorkstationMode&gt;&lt;ServerMode&gt;...&lt;/ServerMode&gt;&lt;/InstallPlugin&gt;
  ///   &lt;TypeRegistry&gt;&lt;ServiceHost&gt;&lt;Type TypeLookup="IServiceHostConfiguration" Assembly="..." Type="..."/&gt;...&lt;/ServiceHost&gt;&lt;/TypeRegistry&gt;
  /// &lt;/ServiceHostConfiguration&gt;.
  /// </summary>
  internal sealed class ConfigReader
  {
    public ConfigReader(string configFile)
    {
      _document.Load(configFile);
    }

    /// <summary>
    /// The InstallPlugin element, or an empty string.
    /// </summary>
    public string InstallPluginXmlFragment
    {
      get
      {
        XmlNode node = _document.SelectSingleNode("//InstallPlugin");
        return node == null ? string.Empty : node.OuterXml;
      }
    }

    /// <summary>
    /// Each element under TypeRegistry (the ServiceHost element and any other registry).
    /// </summary>
    public ReadOnlyCollection<string> TypeRegistryXmlFragments
    {
      get
      {
        List<string> fragments = new List<string>();
        foreach (XmlNode node in _document.SelectNodes("//TypeRegistry/*"))
        {
          fragments.Add(node.OuterXml);
        }
        return fragments.AsReadOnly();
      }
    }

    private readonly XmlDocument _document = new XmlDocument();
  }
}
