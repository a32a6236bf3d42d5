/*
 * Dialog code-behind that binds to a SelectFilenamePrefixWindowViewModel and lets the view model
 * drive the window through events. The view model raises CloseViewEvent to close the dialog with
 * its chosen result, and ShowHelpEvent to open a help topic. Double-clicking the filename list
 * runs the OK command.
 */
using System.Windows;
using Sage.Business.Reporting.ViewModels;
using Sage.Business.Reporting.Events;
using System.Windows.Input;

namespace Sage.Business.Reporting.Views
{
    /// <summary>
    /// Interaction logic for SelectFilenamePrefixWindow.xaml
    /// </summary>
    public partial class SelectFilenamePrefixWindow : Window
    {
        public SelectFilenamePrefixWindow(SelectFilenamePrefixWindowViewModel vm)
        {
            // DataContext is set before InitializeComponent, so bindings created while the XAML
            // loads resolve against the view model at once.
            this.DataContext = vm;
            InitializeComponent();

            vm.CloseViewEvent += vm_CloseViewEvent;
            vm.ShowHelpEvent += vm_ShowHelpEvent;
        }

        #region Command Action Event Handlers

        void vm_CloseViewEvent(object sender, CloseViewEventHandlerArgs args)
        {
            // The result passed by the view model becomes the value returned from ShowDialog.
            this.DialogResult = args.DialogResult;
            this.Close();
        }

        void vm_ShowHelpEvent(object sender, ShowHelpEventHandlerArgs args)
        {
            WindowsHelp myHelp = new WindowsHelp();
            myHelp.ShowHelp(args.HelpFilename, args.HelpTopic);
        }

        private void lbTableFilenames_MouseDoubleClick(object sender, MouseButtonEventArgs args)
        {
            // The CanExecute check applies the command's own guard, so a double-click does nothing
            // when OK is unavailable.
            if (this.ViewModel.OKCommand.CanExecute(null))               
              this.ViewModel.OKCommand.Execute(null);
        }
        #endregion

        #region Helper Methods

        private SelectFilenamePrefixWindowViewModel ViewModel
        {
            get
            {
                // Yields null if DataContext holds any other type.
                return DataContext as SelectFilenamePrefixWindowViewModel;
            }
        }

        #endregion
    }
}
