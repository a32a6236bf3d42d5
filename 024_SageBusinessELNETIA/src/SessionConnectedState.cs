using System.Runtime.InteropServices;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// The connected state of the session as COM clients see it.
    /// </summary>
    [ComVisible(true)]
    public enum SessionConnectedState
    {
        Disconnected,
        Connected,
        Failed
    }
}
