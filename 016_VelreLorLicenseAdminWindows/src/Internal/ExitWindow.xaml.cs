/*
 * Dialog whose three button handlers each store a MessageBoxResult (Yes, No or Cancel) and close
 * the window, so the caller reads Result once the window has closed.
 */
using System.Windows;
using System.Windows.Controls;


namespace VelreLor.LicenseAdmin.Windows.Internal
{
    /// <summary>
    /// Interaction logic for ExitWindow.xaml
    /// </summary>
    public partial class ExitWindow : Window
    {
        public ExitWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stays MessageBoxResult.None, the enum default, when the window closes without any
        /// button, such as from its title bar.
        /// </summary>
        public MessageBoxResult Result
        {
            get;
            private set;
        }

        private void SaveAndExit_OnClick(object sender, RoutedEventArgs e)
        {
            this.Result = MessageBoxResult.Yes;
            this.Close();
        }

        private void Exit_OnClick(object sender, RoutedEventArgs e)
        {
            this.Result = MessageBoxResult.No;
            this.Close();
        }

        private void DoNotExit_OnClick(object sender, RoutedEventArgs e)
        {
            this.Result = MessageBoxResult.Cancel;
            this.Close();
        }
    }
}
