namespace Sage.Remoting
{
    /// <summary>
    /// Gives the URLs of the objects that the local host publishes on its "LOCAL" pipe (the
    /// data store, the message channel, the shell's window manager, ...). The URI is passed
    /// through the formatter first, when there is one.
    /// </summary>
    public class DataStoreUrlReader : IUrlReader
    {
        /// <summary>
        /// The pipe of the local host; ChannelRegistrar.RegisterPipe carries "pipe://" URLs.
        /// </summary>
        public const string LocalPipeUrl = "pipe://LOCAL/";

        private readonly IFormatter _formatter;

        public DataStoreUrlReader()
        {
        }

        public DataStoreUrlReader(IFormatter formatter)
        {
            _formatter = formatter;
        }

        public string GetUrl(string uri)
        {
            return LocalPipeUrl + (_formatter == null ? uri : _formatter.Format(uri));
        }
    }
}
