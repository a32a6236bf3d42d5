using Sage.ELNETIA.Licensing.Interfaces;

namespace VelreLor.LicenseAdmin.ViewModels.ViewModelViews
{
    /// <summary>What the main window's view model asks of its window.</summary>
    public interface IMainWindowViewModelView
    {
        void DisplayUpdateEntitlementsResultError(PhoneHomeResult updateEntitlementsResult);

        /// <summary>The offline licence file the user picked; empty when the user backed out.</summary>
        string GetLicenseFileLocation();

        void SetWaitCursor(bool on);
    }
}
