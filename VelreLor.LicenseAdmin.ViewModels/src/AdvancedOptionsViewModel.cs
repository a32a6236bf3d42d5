using VelreLor.MvvmInfrastructure.ViewModels;

namespace VelreLor.LicenseAdmin.ViewModels.ViewModels
{
    /// <summary>The advanced-options window's view model; the window shows no options yet.</summary>
    public class AdvancedOptionsViewModel : ViewModelBase
    {
    }
}
