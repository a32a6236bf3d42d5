namespace Sage.Remoting
{
    /// <summary>
    /// The kinds of server channel ChannelRegistrar.RegisterServer registers.
    /// </summary>
    public enum ChannelType
    {
        Ipc
    }
}
