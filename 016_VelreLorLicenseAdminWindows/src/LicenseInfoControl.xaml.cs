/*
 * Code-behind for a user control that shows license information. When it loads and has inherited a
 * MainWindowViewModel as its DataContext, it replaces that with the main model's
 * LicenseInfoViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using VelreLor.LicenseAdmin.ViewModels.ViewModels;

namespace VelreLor.LicenseAdmin.Windows
{
    /// <summary>
    /// Interaction logic for LicenseInfoUserControl.xaml
    /// </summary>
    public partial class LicenseInfoControl
    {
        public LicenseInfoControl()
        {
            InitializeComponent();
        }

        public LicenseInfoViewModel ViewModel
        {
            // This is a hard cast: a DataContext of any other non-null type throws
            // InvalidCastException, while a null DataContext gives null.
            get => (LicenseInfoViewModel) this.DataContext;
            set => this.DataContext = value;
        }

        public MainWindowViewModel MainWindowViewModel { get; set; }

        private void LicenseInfoControl_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The inherited DataContext is checked with `as`, so a context of any other type
            // leaves ViewModel as it was.
            var licenseInfoControl = (LicenseInfoControl) sender;
            var mainWindowViewModel = licenseInfoControl.DataContext as MainWindowViewModel;
            if (mainWindowViewModel != null) {
                ViewModel = mainWindowViewModel.LicenseInfoViewModel;
            }

            // This reads LicenseInfoList once and discards the value. The null-conditional skips
            // the read when no view model is set.
            var dummy = ViewModel?.LicenseInfoList;
        }
    }
}
