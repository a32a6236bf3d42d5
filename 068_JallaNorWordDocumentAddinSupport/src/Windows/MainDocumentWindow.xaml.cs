/*
 * Hosts the template list window as the view half of a view-model pair. The constructor hands the
 * window to MainDocumentWindowViewModel, which then calls back through these public methods to
 * show messages, prompts, help and the child dialogs for new documents and templates. User actions
 * flow the other way, with a list double-click routed into the view model's edit command. Each
 * child dialog gets a freshly built view model that lives only while its modal window is open.
 */
using JallaNor.WordDocumentAddinSupport.Windows.ViewModel;
using Microsoft.Practices.Unity;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JallaNor.WordDocumentAddinSupport.Windows
{
    /// <summary>
    /// Interaction logic for MainDocumentWindow.xaml
    /// </summary>
    public partial class MainDocumentWindow : Window, IMainDocumentWindowViewModelView
    {

        #region Private functionality / methods

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "sender"),
         SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "e")]
        void lbTemplates_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Checking CanExecute first makes a double-click do nothing whenever editing is
            // unavailable; both calls pass a null parameter.
            if (ViewModel.EditTemplateCommand.CanExecute(null))
            {
                ViewModel.EditTemplateCommand.Execute(null);
            }
        }

        MainDocumentWindowViewModel ViewModel
        {
            // Yields null when DataContext holds anything other than this view model type.
            get { return DataContext as MainDocumentWindowViewModel; }
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "sender"),
         SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "e")]
        void TemplatesForEntities_TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            //Populate the block
            var tb = sender as TextBlock;
            if (tb != null)
            {
                // Fills the resource format string with the view model's EntitiesLabel each time
                // the block loads.
                tb.Text = string.Format(Properties.Resources.TEMPLATES_FOR_ENTITIES, ViewModel.EntitiesLabel);
            }

        }

        #endregion

        #region IDialogService implementation

        public void ShowMessage(string message, bool error)
        {
            if (error)
            {
                // No owner window is passed here, unlike the yes/no prompt below, which is owned
                // by this window.
                MessageBox.Show(message, "Word Template", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                MessageBox.Show(message, "Word Template", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        public bool ShowPromptMessage(string message, string caption)
        {
            return MessageBox.Show(this, message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question) ==
                   MessageBoxResult.Yes;
        }

        public void ShowNewDocumentDialog(UnityContainer container, string fullSelectedTemplateFilename, string userTemplateDirectory)
        {
            // The using block disposes the child view model once ShowDialog returns, so it lives
            // only as long as the modal dialog.
            using (var vm = new NewDocumentWindowViewModel(container, fullSelectedTemplateFilename))
            {
                // Set before the window is built, so the directory is already in place when the
                // window's constructor assigns the data context.
                vm.UserTemplateDirectory = userTemplateDirectory;
                var wnd = new NewDocumentWindow(vm);
                wnd.ShowDialog();
            }
        }

        public void ShowNewTemplateDialog(UnityContainer container, string fullMasterTemplateFilename, string userTemplateDirectory)
        {
            using (var vm = new NewTemplateWindowViewModel(container))
            {
                // The template dialog's view model takes the master template path through a
                // property rather than through its constructor.
                vm.MasterTemplateFilename = fullMasterTemplateFilename;
                vm.UserTemplateDirectory = userTemplateDirectory;
                var wnd = new NewTemplateWindow(vm);
                wnd.ShowDialog();
            }
           
        }



        #endregion

        #region IViewModelView implementation

        public void CloseView()
        {
            Close();
        }

        #endregion

        public MainDocumentWindow(MainDocumentWindowViewModel vm)
        {
            //Initialize the data context  
            DataContext = vm;
            // A null view model leaves DataContext null and registers no view; otherwise the view
            // model gets this window so it can call ShowMessage, CloseView and the dialog methods.
            if (vm != null)
            {
                vm.View = this;
            }

            InitializeComponent();
        }

        public void ShowHelp(string helpTopic)
        {
            Help.WindowsHelp whelp = new Help.WindowsHelp();
            whelp.ShowHelp(TEMPLATE_HELP_FILE, helpTopic);
        }

        private const string TEMPLATE_HELP_FILE = "core.chm";

        void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Copies the user template directory from WordIntegrationPaths into the view model
            // once the window has loaded.
            ViewModel.UserTemplateDirectory = ViewModel.WordIntegrationPaths.UserTemplateDirectory;
        }
    }
}
