using System.Windows;
using AdminUI.ViewModels;
using AdminUI.Views.Interfaces;

namespace AdminUI.Views
{
    /// <summary>
    /// The main window. It opens on the log-on when product security is on, and a user that
    /// security refuses is not let past it.
    /// </summary>
    public partial class MainView : Window, IWindow
    {
        public MainView()
        {
            InitializeComponent();
            DataContextChanged += (sender, e) => ShowLogOn();
        }

        public void DisableReplicationTab()
        {
            ReplicationTab.IsEnabled = false;
            ReplicatorTab.IsEnabled = false;
        }

        private void ShowLogOn()
        {
            var model = DataContext as MainViewModel;
            LogOnPanel.Visibility = model == null || model.IsLoggedOn ? Visibility.Collapsed : Visibility.Visible;
        }

        private void OnLogOn(object sender, RoutedEventArgs e)
        {
            ((MainViewModel)DataContext).LogOn(UserNameTextBox.Text, PasswordBox.SecurePassword);
            ShowLogOn();
        }
    }
}
