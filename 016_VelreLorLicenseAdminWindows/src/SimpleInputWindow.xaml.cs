/*
 * Asks a question in a dialog, takes the reply in a password box and exposes it through Answer
 * after closing.
 */
using System.Windows;

namespace VelreLor.LicenseAdmin.Windows
{
    /// <summary>
    /// Interaction logic for SimpleInputWindow.xaml
    /// </summary>
    public partial class SimpleInputWindow
    {
        public string Answer => answerPswBox.Password;

        public SimpleInputWindow(string question, string defaultAnswer = "")
        {
            InitializeComponent();

            questionLabel.Content = question;
            answerPswBox.Password = defaultAnswer;
        }

        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a ShowDialog window, which then returns true.
            DialogResult = true;
        }

        private void SimpleInputWindow_OnContentRendered(object sender, System.EventArgs e)
        {
            // Selecting everything first lets typing replace the default answer at once.
            answerPswBox.SelectAll();
            answerPswBox.Focus();
        }
    }
}
