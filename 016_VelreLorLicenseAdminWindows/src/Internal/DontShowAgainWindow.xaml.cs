/*
 * Code-behind for a message dialog with a checkbox. The dialog result reports whether the box was
 * ticked, so a true from ShowDialog means the user opted out of seeing the message again.
 */
using System.Windows;

namespace VelreLor.LicenseAdmin.Windows.Internal
{
    /// <summary>
    /// Interaction logic for DontShowAgainWindow.xaml
    /// </summary>
    public partial class DontShowAgainWindow
    {
        public DontShowAgainWindow()
        {
            InitializeComponent();
        }

        public string WindowTitle {
            get => Title;
            set => Title = value;
        }

        public string Message {
            get => MessageTextBlock.Text;
            set => MessageTextBlock.Text = value;
        }

        private void CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            // An unchecked or indeterminate (null) checkbox counts as false.
            DialogResult = ShowCheckBox.IsChecked.GetValueOrDefault(false);
            Close();
        }

        private void DontShowAgainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The close button gets keyboard focus as soon as the window has loaded.
            CloseButton.Focus();
        }
    }
}
