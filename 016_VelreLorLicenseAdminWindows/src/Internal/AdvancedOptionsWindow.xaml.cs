/*
 * Code-behind for a dialog whose view model is just its DataContext. Reading ViewModel gives null
 * when the DataContext holds any other type.
 */
using VelreLor.LicenseAdmin.ViewModels.ViewModels;

namespace VelreLor.LicenseAdmin.Windows.Internal
{
    /// <summary>
    /// Interaction logic for AdvancedOptionsWindow.xaml
    /// </summary>
    public partial class AdvancedOptionsWindow
    {
        public AdvancedOptionsWindow()
        {
            InitializeComponent();
        }

        public AdvancedOptionsViewModel ViewModel {
            get => this.DataContext as AdvancedOptionsViewModel;
            set => this.DataContext = value;
        }
    }
}
