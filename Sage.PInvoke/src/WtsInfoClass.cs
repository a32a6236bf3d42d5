namespace Sage.PInvoke
{
    /// <summary>
    /// What WTSQuerySessionInformation returns (Win32 WTS_INFO_CLASS); values are the native
    /// ones, and only the class that callers ask for is named.
    /// </summary>
    public enum WtsInfoClass
    {
        /// <summary>The name of the user logged on to the session.</summary>
        WTSUserName = 5
    }
}
