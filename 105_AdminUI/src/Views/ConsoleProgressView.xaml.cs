using System.Windows;
using AdminUI.ViewModels.ConsoleProgress;

namespace AdminUI.Views
{
    /// <summary>Shows a console progress task's output while its work runs; the work starts when the window loads.</summary>
    public partial class ConsoleProgressView : Window
    {
        public ConsoleProgressView()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((ConsoleProgressViewModel)DataContext).LoadedCommand.Execute(null);
        }
    }
}
