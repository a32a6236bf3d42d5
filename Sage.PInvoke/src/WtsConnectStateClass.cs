namespace Sage.PInvoke
{
    /// <summary>
    /// The connection state of a session (Win32 WTS_CONNECTSTATE_CLASS); values are the native
    /// ones, and only the state that callers test is named.
    /// </summary>
    public enum WtsConnectStateClass
    {
        /// <summary>The listener session that waits for connections.</summary>
        WTSListen = 6
    }
}
