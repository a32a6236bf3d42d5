using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;

namespace Sage.Remoting
{
    /// <summary>
    /// Registers the .NET Remoting channels of a process. Each channel is registered once, by
    /// name; a second call for the same name does nothing.
    /// </summary>
    public class ChannelRegistrar
    {
        private static readonly object _lock = new object();

        /// <summary>
        /// Registers the client channel that carries "pipe://" URLs to IPC servers on this machine.
        /// </summary>
        public static void RegisterPipe()
        {
            Register(new PipeClientChannel());
        }

        /// <summary>
        /// Registers a TCP client channel, for calls to "tcp://" URLs.
        /// </summary>
        public static void RegisterTcpClient()
        {
            Register(new TcpClientChannel("tcp client", null));
        }

        /// <summary>
        /// Registers a TCP channel that listens on the port and also makes calls, so that objects
        /// passed to a server can be called back. Full deserialization lets those objects be
        /// passed by reference.
        /// </summary>
        public static void RegisterTcpServerWithCallback(string name, int port)
        {
            IDictionary props = new Hashtable();
            props["name"] = name;
            props["port"] = port;
            var server = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            Register(new TcpChannel(props, new BinaryClientFormatterSinkProvider(), server));
        }

        /// <summary>
        /// Registers an IPC server channel listening on the pipe <paramref name="name"/>, under that
        /// name. The algorithm name and key are those its clients share; the messages are not
        /// encrypted here.
        /// </summary>
        public static void RegisterEncryptedIpcServer(string name, string cryptoAlgorithmName, byte[] key)
        {
            IDictionary props = new Hashtable();
            props["name"] = name;
            props["portName"] = name;
            var server = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            Register(new IpcServerChannel(props, server));
        }

        /// <summary>
        /// The first TCP port from first to last (both included) that nothing listens on.
        /// </summary>
        public static int GetFreePort(int first, int last)
        {
            for (int port = first; port <= last; port++)
            {
                var listener = new TcpListener(IPAddress.Any, port);
                try
                {
                    listener.Start();
                    return port;
                }
                catch (SocketException)
                {
                }
                finally
                {
                    listener.Stop();
                }
            }

            throw new InvalidOperationException(string.Format("No free TCP port from {0} to {1}.", first, last));
        }

        /// <summary>
        /// Registers a server channel of the given type. The properties are "name" (the channel
        /// name), "pipe" (the pipe it listens on) and "machine" (the machine, which for a pipe
        /// is always this one).
        /// </summary>
        public void RegisterServer(ChannelType type, IDictionary properties)
        {
            IDictionary props = new Hashtable();
            props["name"] = properties["name"];
            props["portName"] = properties["pipe"];
            var server = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            Register(new IpcServerChannel(props, server));
        }

        private static void Register(IChannel channel)
        {
            lock (_lock)
            {
                if (ChannelServices.GetChannel(channel.ChannelName) == null)
                {
                    ChannelServices.RegisterChannel(channel, false);
                }
                else if (channel is IChannelReceiver)
                {
                    ((IChannelReceiver)channel).StopListening(null);
                }
            }
        }
    }
}
