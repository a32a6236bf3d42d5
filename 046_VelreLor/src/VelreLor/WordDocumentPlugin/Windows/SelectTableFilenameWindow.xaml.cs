/*
 * WPF dialog whose DataContext is the view model it is given. It closes when the view model raises
 * CloseViewEvent and copies the event's DialogResult so ShowDialog returns it. Double-clicking the
 * filename list runs the OK command if it can execute.
 */
using VelreLor.WordDocumentPlugin.Windows.ViewModels;
using System.Windows;
using System.Windows.Input;

namespace VelreLor.WordDocumentPlugin.Windows
{
    /// <summary>
    /// Interaction logic for SelectTableFilenameWindow.xaml
    /// </summary>
    public partial class SelectTableFilenameWindow : Window
    {
        public SelectTableFilenameWindow(SelectTableFilenameWindowViewModel vm)
        {
            // DataContext is set before InitializeComponent so the XAML bindings resolve against
            // the view model as they are created.
            DataContext = vm;

            InitializeComponent();

            vm.CloseViewEvent += vm_CloseViewEvent;
            vm.ShowHelpEvent += vm_ShowHelpEvent;
        }

        void vm_CloseViewEvent(object sender, JallaNor.WordDocumentAddinSupport.Events.CloseViewEventHandlerArgs args)
        {
            // WPF throws when DialogResult is set on a window not opened with ShowDialog, so this
            // handler expects modal use.
            DialogResult = args.DialogResult;
            Close();
        }

        void vm_ShowHelpEvent(object sender, JallaNor.WordDocumentAddinSupport.Events.ShowHelpEventHandlerArgs args)
        {
        }

        private void lbTableFilenames_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking the selected item should trigger the OK command.
            if (ViewModel.OKCommand.CanExecute(null))
            {
                // CanExecute stays false until SelectedTableFilename is non-empty, so a
                // double-click with no selection is ignored.
                ViewModel.OKCommand.Execute(null);
            }
        }

        /// <summary>
        /// Convenience property for accessing the ViewModel.
        /// </summary>
        private SelectTableFilenameWindowViewModel ViewModel
        {
            get
            {
                // The constructor sets this view model as DataContext, so the cast succeeds unless
                // DataContext is later replaced.
                return DataContext as SelectTableFilenameWindowViewModel;
            }
        }
    }
}
