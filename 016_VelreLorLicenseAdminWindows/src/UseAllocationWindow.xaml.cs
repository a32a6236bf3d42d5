/*
 * Code-behind for a three-button dialog that stores the user's allocation choice in Result and
 * closes. Callers call Initialize before showing it and read Result after ShowDialog returns.
 */
using System.Windows;
using VelreLor.LicenseAdmin.ViewModels;

namespace VelreLor.LicenseAdmin.Windows
{
    /// <summary>
    /// Interaction logic for UseAllocationWindow.xaml
    /// </summary>
    public partial class UseAllocationWindow
    {
        public UseAllocationWindow()
        {
            InitializeComponent();
        }

        public AllocationCountResult Result { get; internal set; }

        public void Initialize(string message)
        {
            // Starts at Cancel, so closing the window without a button reports Cancel.
            Result = AllocationCountResult.Cancel;
            MessageBlock.Text = message;
        }

        private void AllocateAllUses_OnClick(object sender, RoutedEventArgs e)
        {
            // Each button handler sets Result first and then closes, so the caller always sees the
            // chosen value.
            Result = AllocationCountResult.AllocateAll;
            Close();
        }

        private void AllocateOneUse_OnClick(object sender, RoutedEventArgs e)
        {
            Result = AllocationCountResult.AllocateOne;
            Close();
        }

        private void Cancel_OnClick(object sender, RoutedEventArgs e)
        {
            Result = AllocationCountResult.Cancel;
            Close();
        }
    }
}
