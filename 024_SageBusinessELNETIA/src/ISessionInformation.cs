using System.Runtime.InteropServices;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// The COM interface of SessionInformation: the current ELNETIA session as SSPC clients read it.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISessionInformation
    {
        void Initialize();

        string ApplicationName { get; }

        string Company { get; }

        string CompanyDataFolder { get; }

        string CompanyDataFolderId { get; }

        string CompanyId { get; }

        SessionConnectedState ConnectionState { get; }

        string Password { get; }

        string UserName { get; }
    }
}
