using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Xml.XPath;

namespace Sage.Activation
{
	/// <summary>
	/// Publishes the remotable objects of a configuration over .NET Remoting, e.g.
	/// &lt;RemotableObjectHost&gt;&lt;Channel Port="48101" .../&gt;&lt;PluginServices&gt;
	/// &lt;Wellknown ObjectUri="X.rem" Assembly="..." Type="..." Codebase="..." ManualLifetimeManagement="true"/&gt;
	/// &lt;/PluginServices&gt;&lt;/RemotableObjectHost&gt;. The services are the elements under any PluginServices
	/// of the document; their element name (Configuration, Singleton or Wellknown) is the kind that
	/// <see cref="Configure"/> publishes and <see cref="UnConfigure(ConfigFlags)"/> withdraws.
	/// </summary>
	public class RemotableObjectHost
	{
		/// <summary>
		/// What is configured: the channel, and the remoting services by kind (each kind's mask holds
		/// <see cref="RemotingService"/>).
		/// </summary>
		[Flags]
		public enum ConfigFlags
		{
			None = 0,
			Channels = 1,
			RemotingService = 2,
			ConfigurationMask = RemotingService | 4,
			SingletonMask = RemotingService | 8,
			WellknownMask = RemotingService | 16
		}

		public RemotableObjectHost(XPathNavigator configuration, string id)
		{
			_configuration = configuration;
			_id = id;
		}

		/// <summary>
		/// The channel and the kinds of services that are configured now.
		/// </summary>
		public ConfigFlags CurrentConfigState
		{
			get
			{
				ConfigFlags state = _channel != null ? ConfigFlags.Channels : ConfigFlags.None;
				foreach (ConfigFlags kind in _published.Keys)
					state |= kind;
				return state;
			}
		}

		/// <summary>
		/// The urls of the published objects, tcp://127.0.0.1:port/ObjectUri.
		/// </summary>
		public ReadOnlyCollection<string> RemotableObjectUrls
		{
			get
			{
				List<string> urls = new List<string>();
				foreach (List<KeyValuePair<string, MarshalByRefObject>> objects in _published.Values)
					foreach (KeyValuePair<string, MarshalByRefObject> entry in objects)
						urls.Add(String.Format(CultureInfo.InvariantCulture, "tcp://127.0.0.1:{0}/{1}", _port, entry.Key));
				return urls.AsReadOnly();
			}
		}

		/// <summary>
		/// Registers the channel and publishes the services of the kinds in <paramref name="flags"/>
		/// that aren't configured yet.
		/// </summary>
		public void Configure(ConfigFlags flags)
		{
			if ((flags & ConfigFlags.Channels) != 0 && _channel == null)
			{
				XPathNavigator channel = _configuration.SelectSingleNode("//RemotableObjectHost/Channel");
				_port = Int32.Parse(channel.GetAttribute("Port", String.Empty), CultureInfo.InvariantCulture);
				IDictionary props = new Hashtable();
				props["name"] = _id;
				props["port"] = _port;
				BinaryServerFormatterSinkProvider server = new BinaryServerFormatterSinkProvider();
				server.TypeFilterLevel = TypeFilterLevel.Full;
				_channel = new TcpChannel(props, new BinaryClientFormatterSinkProvider(), server);
				ChannelServices.RegisterChannel(_channel, false);
			}

			foreach (KeyValuePair<string, ConfigFlags> kind in Kinds)
			{
				if ((flags & kind.Value) == kind.Value && !_published.ContainsKey(kind.Value))
				{
					List<KeyValuePair<string, MarshalByRefObject>> objects = new List<KeyValuePair<string, MarshalByRefObject>>();
					XPathNodeIterator services = _configuration.Select("//PluginServices/" + kind.Key);
					while (services.MoveNext())
					{
						XPathNavigator service = services.Current;
						string objectUri = service.GetAttribute("ObjectUri", String.Empty);
						MarshalByRefObject instance = (MarshalByRefObject)TypeFactory.CreateDotNetComponent(
							service.GetAttribute("Assembly", String.Empty),
							service.GetAttribute("Type", String.Empty),
							service.GetAttribute("Codebase", String.Empty));
						RemotingServices.Marshal(instance, objectUri);
						objects.Add(new KeyValuePair<string, MarshalByRefObject>(objectUri, instance));
					}
					_published[kind.Value] = objects;
				}
			}
		}

		/// <summary>
		/// Withdraws every service and the channel.
		/// </summary>
		public void UnConfigure()
		{
			UnConfigure(ConfigFlags.Channels | ConfigFlags.ConfigurationMask | ConfigFlags.SingletonMask | ConfigFlags.WellknownMask);
		}

		/// <summary>
		/// Withdraws the services of the kinds in <paramref name="flags"/>, and the channel when it
		/// holds <see cref="ConfigFlags.Channels"/>.
		/// </summary>
		public void UnConfigure(ConfigFlags flags)
		{
			foreach (KeyValuePair<string, ConfigFlags> kind in Kinds)
			{
				List<KeyValuePair<string, MarshalByRefObject>> objects;
				if ((flags & kind.Value) == kind.Value && _published.TryGetValue(kind.Value, out objects))
				{
					foreach (KeyValuePair<string, MarshalByRefObject> entry in objects)
						RemotingServices.Disconnect(entry.Value);
					_published.Remove(kind.Value);
				}
			}

			if ((flags & ConfigFlags.Channels) != 0 && _channel != null)
			{
				_channel.StopListening(null);
				ChannelServices.UnregisterChannel(_channel);
				_channel = null;
			}
		}

		private static readonly KeyValuePair<string, ConfigFlags>[] Kinds =
		{
			new KeyValuePair<string, ConfigFlags>("Configuration", ConfigFlags.ConfigurationMask),
			new KeyValuePair<string, ConfigFlags>("Singleton", ConfigFlags.SingletonMask),
			new KeyValuePair<string, ConfigFlags>("Wellknown", ConfigFlags.WellknownMask)
		};

		private readonly XPathNavigator _configuration;
		private readonly string _id;
		private readonly Dictionary<ConfigFlags, List<KeyValuePair<string, MarshalByRefObject>>> _published =
			new Dictionary<ConfigFlags, List<KeyValuePair<string, MarshalByRefObject>>>();
		private TcpChannel _channel;
		private int _port;
	}
}
