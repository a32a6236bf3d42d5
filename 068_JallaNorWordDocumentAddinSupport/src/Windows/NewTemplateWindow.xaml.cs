/*
 * Provides the dialog for creating a new template, serving as the view that
 * NewTemplateWindowViewModel calls back into for messages, yes/no prompts, help and closing.
 */
using JallaNor.WordDocumentAddinSupport.Windows.ViewModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace JallaNor.WordDocumentAddinSupport.Windows
{
	/// <summary>
	/// Interaction logic for NewTemplateWindow.xaml
	/// </summary>
    public partial class NewTemplateWindow : Window, INewTemplateWindowViewModelView
    {
        #region Private methods/functionality

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "sender"),
         SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "e")]
        void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            tbTemplateFilename.Focus(); //Set focus to the filename textbox
        }

        #endregion

        #region Public members

        public NewTemplateWindow(NewTemplateWindowViewModel vm)
        {
            //Initialize the data context  
            DataContext = vm;
            // The view model receives this window as its view before InitializeComponent runs; a
            // null view model leaves DataContext null and registers no view.
            if (vm != null)
            {
                vm.View = this;
            }

            InitializeComponent();
        }

        #endregion

        #region INewTemplateWindowViewModelView implementation

        public void ShowMessage(string message, bool error)
        {
            if (error)
            {
                // Messages appear unowned under the New Template caption, with an error or
                // information icon chosen by the flag.
                MessageBox.Show(message, "New Template", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                MessageBox.Show(message, "New Template", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        public bool ShowPromptMessage(string message, string caption)
        {
            // Owned by this window; returns true only when the user answers Yes.
            return MessageBox.Show(this, message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question) ==
                   MessageBoxResult.Yes;
        }

        public void CloseView()
        {
            Close();
        }

        public void ShowHelp(string helpTopic)
        {
            Help.WindowsHelp whelp = new Help.WindowsHelp();
            // Opens the given topic in the core.chm help file through a new WindowsHelp instance.
            whelp.ShowHelp(TEMPLATE_HELP_FILE, helpTopic);
        }

        private const string TEMPLATE_HELP_FILE = "core.chm";

        #endregion
    }
}
