using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Messaging;

namespace Sage.Remoting
{
    /// <summary>
    /// The client channel for "pipe://" URLs. "pipe://{pipe}/{uri}" and "pipe://{machine}/{pipe}/{uri}"
    /// name an object on the IPC pipe {pipe} of this machine; the call is carried by an IPC
    /// client channel. Object references that an IPC server hands back are carried too.
    /// </summary>
    internal sealed class PipeClientChannel : IChannelSender
    {
        private const string Scheme = "pipe://";
        private readonly IpcClientChannel _ipc = new IpcClientChannel("pipe", new BinaryClientFormatterSinkProvider());

        public string ChannelName
        {
            get { return "pipe"; }
        }

        public int ChannelPriority
        {
            get { return 1; }
        }

        public string Parse(string url, out string objectURI)
        {
            return _ipc.Parse(ToIpcUrl(url), out objectURI);
        }

        public IMessageSink CreateMessageSink(string url, object remoteChannelData, out string objectURI)
        {
            string ipcUrl = ToIpcUrl(url);
            IMessageSink sink = _ipc.CreateMessageSink(ipcUrl, remoteChannelData, out objectURI);
            return sink == null || ipcUrl == url ? sink : new UriRewritingSink(sink, ipcUrl);
        }

        /// <summary>
        /// Sends each call to the "ipc://" URL, which the IPC server knows, instead of the
        /// "pipe://" URL that the proxy was made for.
        /// </summary>
        private sealed class UriRewritingSink : IMessageSink
        {
            private readonly IMessageSink _next;
            private readonly string _ipcUrl;

            internal UriRewritingSink(IMessageSink next, string ipcUrl)
            {
                _next = next;
                _ipcUrl = ipcUrl;
            }

            public IMessageSink NextSink
            {
                get { return _next; }
            }

            public IMessage SyncProcessMessage(IMessage msg)
            {
                msg.Properties["__Uri"] = _ipcUrl;
                return _next.SyncProcessMessage(msg);
            }

            public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
            {
                msg.Properties["__Uri"] = _ipcUrl;
                return _next.AsyncProcessMessage(msg, replySink);
            }
        }

        /// <summary>
        /// Turns a "pipe://" URL into the "ipc://" URL of the same pipe and object; other URLs
        /// are returned as they are.
        /// </summary>
        internal static string ToIpcUrl(string url)
        {
            if (url == null || !url.StartsWith(Scheme, System.StringComparison.OrdinalIgnoreCase))
            {
                return url;
            }

            string[] parts = url.Substring(Scheme.Length).Split('/');
            int pipe = parts.Length > 2 ? 1 : 0;
            return "ipc://" + string.Join("/", parts, pipe, parts.Length - pipe);
        }
    }
}
