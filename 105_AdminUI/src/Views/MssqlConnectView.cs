/*
 * Modal dialog, owned by the application's main window, that checks the SQL environment as soon as
 * it loads. A WarningException from that check is reported while the dialog stays open; any other
 * exception is reported and closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using AdminUI.Properties;
using AdminUI.Services;
using AdminUI.Views.Interfaces;

namespace AdminUI.Views
{
   /// <summary>
   /// Interaction logic for MssqlConnectView.xaml
   /// </summary>
   public partial class MssqlConnectView : Window, IWindow
   {
      public MssqlConnectView()
      {
         InitializeComponent();
         Owner = Application.Current.MainWindow;
      }

      public void DisableMainWindowShowDialog()
      {
         try
         {
            Application.Current.MainWindow.IsEnabled = false;
            // ShowDialog blocks until this window closes, so the main window stays disabled for
            // the dialog's whole lifetime.
            ShowDialog();
         }
         finally
         {
            // The null checks cover shutdown, when the application or main window may be gone by
            // the time ShowDialog returns.
            if (Application.Current?.MainWindow != null)
            {
               Application.Current.MainWindow.IsEnabled = true;
            }
         }
      }

      void Window_Loaded(object sender, RoutedEventArgs e)
      {
         try
         {
            EnvironmentService.CheckSQLEnvironment();
         }
         catch (WarningException warningEx)
         {
            Console.Write(string.Format(CultureInfo.InvariantCulture, "Warning messages: {0}", warningEx.Message));
            // Warnings leave the dialog open so the user can still continue.
            MessageBox.Show(warningEx.Message, AdminUI.Properties.Resources.SystemEnviromentWarningTitle, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
         }
         catch (Exception ex)
         {
            MessageBox.Show(ex.Message, AdminUI.Properties.Resources.SystemEnviromentWarningTitle, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
            // Any other failure ends the dialog, which also re-enables the main window through the
            // finally block.
            this.Close();
         }
      }

      void OnClickCancel(object sender, RoutedEventArgs e)
      {
         Close();
      }
   }
}
