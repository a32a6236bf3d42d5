using System;
using Activator = System.Activator;
using DataStoreUrlReader = Sage.Remoting.DataStoreUrlReader;
using IFormatter = Sage.Remoting.IFormatter;
using IUrlReader = Sage.Remoting.IUrlReader;
using ChannelRegistrar = Sage.Remoting.ChannelRegistrar;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Provides access to CASBE objects from the perspective of the CASBE client
	/// </summary>
	public class AppShellClientActivator
	{
		/// <summary>
		/// The {0} placeholder is filled by the formatter, so each host instance gets its own pipe
		/// name for these four services.
		/// </summary>
		private static readonly string APPLICATION_WINDOW_MANAGER_URI = "TMBS_APPLICATION{0}_WINDOW_LAUNCHER.REM";
		private static readonly string APPLICATION_BROADCAST_CHANNEL_URI = "TMBS_APPLICATION{0}_BROADCAST_CHANNEL.REM";
		private static readonly string APPLICATION_GLOBAL_DATA_STORE_URI = "TMBS_APPLICATION{0}_GLOBAL_DATA_STORE.REM";
		private static readonly string APPLICATION_THEME_MANAGER_URI = "TMBS_APPLICATION{0}_THEME_MANAGER.REM";

		private IUrlReader _urlReader;
		private IFormatter _formatter;
		
		/// <summary>
		/// Creates a new AppShellClientActivator that uses the
		/// default messaging host formatter.
		/// </summary>
		public AppShellClientActivator() 
		{
			// The URL reader is built over the same formatter, so the proxies returned below and
			// the Uri properties resolve the same instance.
			_formatter = new Sage.Messaging.MessagingHostFormatter();
			_urlReader = new DataStoreUrlReader(_formatter);
			
			// The pipe channel is registered before any proxy is requested, since
			// Activator.GetObject needs a channel that can carry the URL.
			ChannelRegistrar.RegisterPipe();
		}

		/// <summary>
		/// Creates a new AppShellClientActivator, using the specific
		/// formatter for a given CASBE instance.
		/// </summary>
		/// <param name="formatter">formatter used to build the pipe names of a specific CASBE instance</param> 
		public AppShellClientActivator(IFormatter formatter)
		{
			_formatter = formatter;
			_urlReader = new DataStoreUrlReader(_formatter);
			
			ChannelRegistrar.RegisterPipe();
		}
		
		/// <summary>
		/// Returns an interface into the application's window manager
		/// </summary>
		public IDesktopWindowManager DesktopWindowManager
		{
			get
			{
				// GetObject only builds a proxy and does not contact the host, so a host that is
				// not running shows up on the first call through the proxy.
				return (IDesktopWindowManager)Activator.GetObject(typeof(IDesktopWindowManager), _urlReader.GetUrl(APPLICATION_WINDOW_MANAGER_URI));
			}
		}			

		/// <summary>
		/// Returns the formatted pipe name (uri) for the application window manager. 
		/// </summary>
		public string DesktopWindowManagerUri
		{
			get
			{
				// This is the formatted name only and goes through no URL reader, so it can be
				// used to host or look up the service directly.
				return _formatter.Format(APPLICATION_WINDOW_MANAGER_URI);
			}
		}
							
		/// <summary>
		/// Returns an interface into the global data store
		/// </summary>
		public IGlobalDataStore GlobalDataStore
		{
			get
			{
				return (IGlobalDataStore)Activator.GetObject(typeof(IGlobalDataStore), _urlReader.GetUrl(APPLICATION_GLOBAL_DATA_STORE_URI));
			}
		}			

		/// <summary>
		/// Returns the formatted pipe name (uri) for the global data store. 
		/// </summary>
		public string GlobalDataStoreUri
		{
			get
			{
				return _formatter.Format(APPLICATION_GLOBAL_DATA_STORE_URI);
			}
		}
							
		/// <summary>
		/// Returns an interface into the theme manager
		/// </summary>
		public IThemeManager ThemeManager
		{
			get
			{
				return (IThemeManager)Activator.GetObject(typeof(IThemeManager), _urlReader.GetUrl(APPLICATION_THEME_MANAGER_URI));
			}
		}			

		/// <summary>
		/// Returns the formatted pipe name (uri) for the theme manager. 
		/// </summary>
		public string ThemeManagerUri
		{
			get
			{
				return _formatter.Format(APPLICATION_THEME_MANAGER_URI);
			}
		}
		
		/// <summary>
		/// Returns an interface into the broadcast channel
		/// </summary>
		public Sage.Messaging.IMessageBoard BroadcastChannel
		{
			get
			{
				return (Sage.Messaging.IMessageBoard)Activator.GetObject(typeof(Sage.Messaging.IMessageBoard), 
					_urlReader.GetUrl(APPLICATION_BROADCAST_CHANNEL_URI));
			}
		}			

		/// <summary>
		/// Returns the formatted pipe name (uri) for the broadcast channel. 
		/// </summary>
		public string BroadcastChannelUri
		{
			get
			{
				return _formatter.Format(APPLICATION_BROADCAST_CHANNEL_URI);
			}
		}

	}
}
