using System;
#if !NetCf
using System.Globalization;
using System.IO;
#endif
using System.Xml;
using System.Xml.XPath;
using Sage.Activation;
using Sage.Diagnostics;


namespace Sage.ServiceHost
{
  /// <summary>
	/// Remotable object that can be created within an AppDomain and used to initialize and start any
  /// service plugins contained within the host's configuration file.
	/// </summary>
  internal class PluginHost : MarshalByRefObject
  {

    #region Construction

    public PluginHost()
    { }

    /// <summary>
    /// Override <see cref="MarshalByRefObject.InitializeLifetimeService"/> to have the
    /// plugin host exist in the service AppDomain for as long as the host process.
    /// </summary>
    /// <returns></returns>
    public override object InitializeLifetimeService()
    {
      return null;
    }

    #endregion


    #region Public Members

    #region Instance Methods

    public virtual void Initialize(IServiceHostController serviceController, OperatingMode operatingMode, string xml, string id)
    {
      _serviceController = serviceController;
      _operatingMode = operatingMode;

      XmlDocument configDoc = new XmlDocument();
      configDoc.LoadXml(xml);
      XPathNavigator configNav = configDoc.CreateNavigator();

      // Add any custom assembly load paths.
      AssemblyResolver.AddResolvePaths(
        configDoc.SelectNodes(@"//RemotableObjectHost/AssemblyResolvePaths/Path"));

      // Turn on the assembly resolver now in case any of the remotable objects will need it.
      AssemblyResolver.Enabled = true;


      // Create and configure the remotable object host, but don't instantiate remoting
      // objects in server mode until the service is started (since the destination registrar 
      // may need the service appdomain informtaion...).

      _remotableObjectHost = new RemotableObjectHost(configNav, id);
      _remotableObjectHost.Configure(RemotableObjectHost.ConfigFlags.Channels);
    }

    public virtual void StartHostedServicePlugins(RemotableObjectHost.ConfigFlags configFlags)
    {
      // Configure any added unconfigured remote objects if necessary.
      if ((configFlags != RemotableObjectHost.ConfigFlags.None) &&
          ((_remotableObjectHost.CurrentConfigState & configFlags) != configFlags))
      {
        // Configure any newly added ReomtableObject elements in the config...
        _remotableObjectHost.Configure( configFlags );

        // If URLs have been added to the object list, then make sure that the objects are
        // initialized.
        if ((configFlags & RemotableObjectHost.ConfigFlags.RemotingService) != RemotableObjectHost.ConfigFlags.None)
        {
          // Force instantiation of all the remotable object and then call Initialize,
          // even if they were already configured since the last initialize call.
          foreach (string url in _remotableObjectHost.RemotableObjectUrls)
          {
            // Initialize every newly added service object.
            try
            {
              VerboseTrace.WriteLine(this,
                                     "Initializing {0} service plugin (url='{1}')",
                                     _operatingMode,
                                     url);
              IServicePlugin servicePlugin = Activator.GetObject(typeof(IServicePlugin), url) as IServicePlugin;
              servicePlugin.Initialize(_serviceController, _operatingMode);
            }
            catch (Exception e)
            {
              // Log the error but don't abort the initialization process for other services.
              Host.WriteEventLogEntry(
                String.Format(
                  CultureInfo.InvariantCulture,
                  "Exception encountered initializing remote object (url='{0}').\n\n{1}",
                  url,
                  e.ToString()),
                MessageType.Error);
            }
          }
        }
      }

      // Start any newly added objects.
      if ( ! _started)
      {
        // Start all the objects.
        foreach (string url in _remotableObjectHost.RemotableObjectUrls)
        {
          try
          {
            VerboseTrace.WriteLine(this,
                                   "Starting {0} service plugin (url='{1}')",
                                   _operatingMode, url);
            IServicePlugin servicePlugin = Activator.GetObject(typeof(IServicePlugin), url) as IServicePlugin;
            servicePlugin.Start();
          }
          catch (Exception e)
          {
            // Log the error but don't abort the startup process for other services.
            Host.WriteEventLogEntry(
              String.Format(
                CultureInfo.InvariantCulture,
                "Exception encountered starting service plugin (url='{0}').\n\n{1}",
                url,
                e.ToString()),
              MessageType.Error);
          }
        }
        _started = true;
      }
    }

    public virtual void StopHostedServicePlugins(RemotableObjectHost.ConfigFlags configFlags)
    {
      // Stop all the objects.
      if (_started)
      {
        // Stop all the objects.
        foreach (string url in _remotableObjectHost.RemotableObjectUrls)
        {
          try
          {
            VerboseTrace.WriteLine(this,
                                   "Stopping {0} service plugin (url='{1}')",
                                   _operatingMode, url);
            IServicePlugin servicePlugin = Activator.GetObject(typeof(IServicePlugin), url) as IServicePlugin;
            servicePlugin.Stop();
          }
          catch (Exception e)
          {
            // Log the error but don't abort the stop proecess for other services.
            Host.WriteEventLogEntry(
              String.Format(
                CultureInfo.InvariantCulture,
                "Exception encountered stopping service plugin (url='{0}').\n\n{1}",
                url,
                e.ToString()),
              MessageType.Error);
          }
        }
        _started = false;
      }

      // Unconfigure and release references to requested configuration objects.
      if ((configFlags != RemotableObjectHost.ConfigFlags.None) &&
          ((_remotableObjectHost.CurrentConfigState & ~configFlags) != _remotableObjectHost.CurrentConfigState))
      {
        _remotableObjectHost.UnConfigure( configFlags );
      }
    }

    public virtual void TearDown()
    {
      if (_remotableObjectHost != null)
      {
        _remotableObjectHost.UnConfigure();
        _remotableObjectHost = null;
      }
    }

    #endregion

    #endregion


    #region Private Members

    #region Instance Data

    private IServiceHostController _serviceController;
    private OperatingMode _operatingMode;
    private RemotableObjectHost _remotableObjectHost;
    private bool _started;

    #endregion

    #endregion

  }
}
