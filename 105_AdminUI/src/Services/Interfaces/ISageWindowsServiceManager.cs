namespace AdminUI.Services.Interfaces
{
    public interface ISageWindowsServiceManager
    {
        void RestartRemotePrintWithAccountInitialization();
    }
}
