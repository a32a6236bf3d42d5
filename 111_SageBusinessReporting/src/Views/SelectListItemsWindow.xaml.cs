/*
 * Dialog code-behind for a SelectListItemsWindowViewModel. The window stores the view model as its
 * DataContext, subscribes to the view model's OK and Cancel events, and closes with a true or
 * false dialog result when either is raised. After loading, it asks the view model to raise its
 * property change notifications.
 */
using System;
using System.Windows;
using Sage.Business.Reporting.ViewModels;

namespace Sage.Business.Reporting.Views
{
    /// <summary>
    /// Interaction logic for SelectListItemsWindow.xaml
    /// </summary>
    public partial class SelectListItemsWindow : Window
    {
        public SelectListItemsWindow(SelectListItemsWindowViewModel vm)
        {
            // The private setter stores the view model in DataContext before InitializeComponent,
            // so XAML bindings see it while they are built.
            this.ViewModel = vm;

            vm.OKEvent += vm_OKEvent;
            vm.CancelEvent += vm_CancelEvent;

            InitializeComponent();

            // The list control exists only after InitializeComponent, so focus is requested
            // afterwards.
            lvListItems.Focus();
        }

        #region Window Events
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs after the window has loaded, when the XAML bindings already exist to receive
            // the notifications.
            this.ViewModel.RaiseAllPropertyValuesChanged();
        }

        #endregion Window Events

        #region Command Action Event Handlers

        void vm_OKEvent(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            // ShowDialog returns true for OK and false for Cancel below.
            this.DialogResult = true;
            this.Close();
        }

        void vm_CancelEvent(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            this.DialogResult = false;
            this.Close();
        }

        #endregion

        #region Helper Methods

        public SelectListItemsWindowViewModel ViewModel
        {
            get
            {
                return DataContext as SelectListItemsWindowViewModel;
            }
            private set
            {
                this.DataContext = value;
            }
        }
        #endregion
    }
}
