/*
 * Initialize loads both values from the local machine's registry key, and the properties then read
 * and change them in memory only. Setting a different ServerModeHost raises ServerModeHostChanged,
 * while CommitLocalMachineProvisioning writes both values back to the key. The lifetime override
 * returns null, so the remoting lease of this object never expires.
 */
using System;
using Microsoft.Win32;
using Sage.LinkedSourceCodeFiles.LS1.ServiceHost;

namespace Sage.ServiceHost
{
  /// <summary>
  /// The server-mode host this machine is provisioned with, kept as the values ServerModeHost and
  /// ServerModeHostFallbackIPAddress of the service host's registry key (HKLM\SOFTWARE\Sage\LS1\ServiceHost\1.0).
  /// A new host name is seen at once; <see cref="CommitLocalMachineProvisioning"/> stores both values.
  /// </summary>
  public sealed class ServerModeHostLocator : MarshalByRefObject, IServerModeHostLocator
  {
    private string _serverModeHost;
    private string _serverModeHostFallbackIPAddress;

    public override object InitializeLifetimeService()
    {
      return null;
    }

    public void Initialize(byte[] installBytes)
    {
      using (RegistryKey key = Registry.LocalMachine.OpenSubKey(LibraryConstants.LibraryRegistryKeyName))
      {
        // With no key, both fields keep their values, which are null on a new instance, and
        // IsServerModeHostRegistered is false.
        if (key != null)
        {
          _serverModeHost = (string)key.GetValue("ServerModeHost");
          _serverModeHostFallbackIPAddress = (string)key.GetValue("ServerModeHostFallbackIPAddress");
        }
      }
    }

    public string ServerModeHost
    {
      get { return _serverModeHost; }
      set
      {
        // Strings are compared by content, so setting the same name twice raises one event; null
        // to empty counts as a change.
        if (value != _serverModeHost)
        {
          _serverModeHost = value;
          // The handler is copied to a local first, so an unsubscribe after the null check cannot
          // leave a null delegate to call.
          EventHandler<StringEventArgs> handler = ServerModeHostChanged;
          if (handler != null)
          {
            handler(this, new StringEventArgs(value));
          }
        }
      }
    }

    public string ServerModeHostFallbackIPAddress
    {
      get { return _serverModeHostFallbackIPAddress; }
      // No event is raised for the fallback address.
      set { _serverModeHostFallbackIPAddress = value; }
    }

    public bool IsServerModeHostRegistered
    {
      get { return !string.IsNullOrEmpty(_serverModeHost); }
    }

    public bool IsLocalHostAllowedInServerMode
    {
      get { return true; }
    }

    public bool IsLocalHostAllowedInWorkstationOnlyMode
    {
      get { return true; }
    }

    public void CommitLocalMachineProvisioning()
    {
      using (RegistryKey key = Registry.LocalMachine.CreateSubKey(LibraryConstants.LibraryRegistryKeyName))
      {
        // A null is stored as an empty string, which Initialize reads back as empty, so the host
        // still counts as not registered.
        key.SetValue("ServerModeHost", _serverModeHost ?? string.Empty);
        key.SetValue("ServerModeHostFallbackIPAddress", _serverModeHostFallbackIPAddress ?? string.Empty);
      }
    }

    public event EventHandler<StringEventArgs> ServerModeHostChanged;
  }
}
