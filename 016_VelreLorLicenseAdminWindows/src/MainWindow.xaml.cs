/*
 * Main license administration window, acting as the view that MainWindowViewModel drives through
 * IMainWindowViewModelView. On the view model's request it shows message boxes, file and input
 * dialogs and child windows, and returns the user's answers as strings, booleans or enum results.
 * The view model lives in DataContext. On load it gives the two child controls their view models,
 * then updates missing registration asynchronously, generates the system ID and refreshes all
 * data, shutting the application down if connecting or refreshing fails. On closing it asks what
 * to do about unsaved changes in either child view model.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Win32;
using Sage.Configuration;
using Sage.ELNETIA.Licensing.Interfaces;
using VelreLor.LicenseAdmin.Core;
using VelreLor.LicenseAdmin.ViewModels;
using VelreLor.LicenseAdmin.ViewModels.ViewModels;
using VelreLor.LicenseAdmin.ViewModels.ViewModelViews;
using VelreLor.LicenseAdmin.Windows.Internal;
using VelreLor.LicenseAdmin.XamlUtils;
using Sage.ServiceModel;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using MessageBox = System.Windows.MessageBox;
using Resources = VelreLor.LicenseAdmin.Properties.Resources;

namespace VelreLor.LicenseAdmin.Windows
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : IMainWindowViewModelView
    {
        /// <summary>
        /// Created lazily by the LicenseInfoControl property unless a control is assigned first.
        /// </summary>
        private LicenseInfoControl _licenseInfoControl;
        /// <summary>
        /// Created lazily by the MobileLicenseControl property unless a control is assigned first.
        /// </summary>
        private MobileLicenseControl _mobileLicenseControl;
        /// <summary>
        /// Holds the most recently opened advanced options dialog, so CloseAdvancedOptions can
        /// reach it.
        /// </summary>
        private AdvancedOptionsWindow _advancedOptionsWindow;

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Makes the client ID and registration name boxes read-only and borderless. Unlike
        /// UnlockHeaderInfo, it leaves tab stops and tab order alone.
        /// </summary>
        public void LockDownHeaderInfo()
        {
            ClientId.IsReadOnly = true;
            ClientId.BorderThickness = new Thickness(0);
            RegistrationName.IsReadOnly = true;
            RegistrationName.BorderThickness = new Thickness(0);
        }

        public void UnlockHeaderInfo()
        {
            ClientId.IsReadOnly = false;
            ClientId.BorderThickness = new Thickness(1);
            ClientId.IsTabStop = true;
            // Client ID takes tab index 0 and the focus, so Tab then moves to the registration
            // name at index 1.
            ClientId.TabIndex = 0;
            ClientId.Focus();

            RegistrationName.IsReadOnly = false;
            RegistrationName.BorderThickness = new Thickness(1);
            RegistrationName.IsTabStop = true;
            RegistrationName.TabIndex = 1;
        }

        /// <summary>
        /// Maps a PhoneHomeResult to a message box. Cancelled shows nothing, and any value without
        /// its own case, Success included, falls to the unknown-error message. Only NotAuthorized,
        /// NoAvailableLicenses and the default message insert the server name.
        /// </summary>
        public void DisplayUpdateEntitlementsResultError(PhoneHomeResult updateEntitlementsResult)
        {
            // The server name is fetched before the switch, even for results whose message does
            // not use it.
            var serverName = ViewModel.GetServerName();
            switch (updateEntitlementsResult) {
                case PhoneHomeResult.Cancelled:
                    break;
                case PhoneHomeResult.BadCommunication:
                    MessageBox.Show(this, Properties.Resources.Update_FailedToContactEntitlementServerMessage, Title, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    break;
                case PhoneHomeResult.UnknownRegistrationInfo:
                    MessageBox.Show(this, Properties.Resources.Update_UnknownRegistrationInfoMessage, Title, MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    break;
                case PhoneHomeResult.NotAuthorized:
                    MessageBox.Show(this, string.Format(Properties.Resources.Update_UnauthorizedLicenseServerMessage, serverName),
                        Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    break;
                case PhoneHomeResult.NoAvailableLicenses:
                    MessageBox.Show(this, string.Format(Properties.Resources.Update_NoAvailableLicensesMessage, serverName), Title,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                    break;
                case PhoneHomeResult.InvalidConfiguration:
                    MessageBox.Show(this, Properties.Resources.Update_WrongRegistrationInfoForServer, Title,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    break;
                case PhoneHomeResult.OfflineFileInvalidSignature:
                    MessageBox.Show(this, Properties.Resources.Update_OfflineFileInvalidSignature, Title,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    break;
                case PhoneHomeResult.OfflineFileExpired:
                    MessageBox.Show(this, Properties.Resources.Update_OfflineFileExpired, Title,
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    break;
                case PhoneHomeResult.OfflineFileCustomerNameMismatch:
                    MessageBox.Show(this, Properties.Resources.Update_OfflineFileCustomerNameMismatch, Title,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    break;
                case PhoneHomeResult.OfflineFileServerFingerprintMismatch:
                    MessageBox.Show(this, Properties.Resources.Update_OfflineFileServerFingerprintMismatch, Title,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    break;
                case PhoneHomeResult.InvalidVersion:
                    MessageBox.Show(this, Properties.Resources.Update_InvalidVersionMessage, Title,
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    break;
                default:
                    MessageBox.Show(this, string.Format(Properties.Resources.Update_UnknownErrorMessage, serverName), Title,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    break;
            }
        }

        /// <summary>
        /// Same pattern as the update errors, with three dedicated results. Every message here, the
        /// default included, is formatted with the server name.
        /// </summary>
        public void DisplayDeauthorizeLicenseServerResultError(DeauthorizeLicenseServerResult deauthorizeLicenseServerResult)
        {
            var serverName = ViewModel.GetServerName();
            switch (deauthorizeLicenseServerResult) {
                case DeauthorizeLicenseServerResult.BadCommunication:
                    MessageBox.Show(this, string.Format(Properties.Resources.Deauthorize_FailedToContactServerMessage, serverName), Title, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    break;
                case DeauthorizeLicenseServerResult.UnknownRegistrationInfo:
                    MessageBox.Show(this, string.Format(Properties.Resources.Deauthorize_UnknownRegistrationInfoMessage, serverName), Title, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    break;
                case DeauthorizeLicenseServerResult.ServerNotAuthorized:
                    MessageBox.Show(this, string.Format(Properties.Resources.Deauthorize_ServerNotAuthorizedMessage, serverName), Title,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                    break;
                default:
                    MessageBox.Show(this, string.Format(Properties.Resources.Deauthorize_UnknownErrorMessage, serverName), Title, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    break;
            }
        }

        public void DisplaySystemID(string systemId)
        {
            // Shows the ID on its own line below a fixed English label.
            MessageBox.Show(this, "This system's unique ID is:" + Environment.NewLine + systemId, Title,
                MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public void DisplayAdvancedOptions()
        {
            // The dialog uses the main view model's AdvancedOptionsViewModel as its DataContext
            // and blocks here until it closes. CloseAdvancedOptions can trigger that through the
            // stored field.
            _advancedOptionsWindow = new AdvancedOptionsWindow() {
                ViewModel = ViewModel.AdvancedOptionsViewModel,
                Owner = this
            };
            _advancedOptionsWindow.ShowDialog();
        }

        public void CloseAdvancedOptions()
        {
            // Does nothing if the dialog has never been opened.
            _advancedOptionsWindow?.Close();
        }

        public string GetLicenseFileLocation()
        {
            // File chooser limited to .lic files. Cancelling returns an empty string rather than
            // null, so callers test for empty.
            var saveFileDialog = new OpenFileDialog {
                DefaultExt = ".lic",
                Filter = "License Files (*.lic)|*.lic",
            };

            var result = saveFileDialog.ShowDialog();
            // ShowDialog returns a nullable bool. Only an explicit true counts as a chosen file.
            if (result == true) {
                return saveFileDialog.FileName;
            }

            return string.Empty;
        }

        public string GetVersionHash()
        {
            // Modal prompt for a code. Any result other than true, such as cancel or close, yields
            // an empty string.
            var inputWindow = new SimpleInputWindow("Off-Plan Validation Code", "") {
                Title = Title,
                Owner = this
            };

            var result = inputWindow.ShowDialog();
            return result == true ? inputWindow.Answer : string.Empty;
        }

        public string GetSupportID()
        {
            // Same prompt pattern as GetVersionHash: an empty string unless the user confirms.
            var inputWindow = new SimpleInputWindow("Support ID", "") {
                Title = Title,
                Owner = this
            };

            var result = inputWindow.ShowDialog();
            return result == true ? inputWindow.Answer : string.Empty;
        }

        public LicenseInfoControl LicenseInfoControl {
            // Creates the control on first read, so OnWindowLoaded always gets an instance. The
            // setter lets another instance be supplied first.
            get => _licenseInfoControl ?? (_licenseInfoControl = new LicenseInfoControl());
            set => _licenseInfoControl = value;
        }

        public MobileLicenseControl MobileLicenseControl {
            get => _mobileLicenseControl ?? (_mobileLicenseControl = new MobileLicenseControl());
            set => _mobileLicenseControl = value;
        }

        public MainWindowViewModel ViewModel {
            // Hard cast of DataContext. Every view model call in this class goes through it, so a
            // MainWindowViewModel must be set before the window loads or the load handler fails.
            get => (MainWindowViewModel) this.DataContext;
            set => this.DataContext = value;
        }

        public void ShowError(string message)
        {
            MessageBox.Show(this, message, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public void ShowHelp(string helpTopic)
        {
            try {
                // Resolves a tspath help URL through Paths.ResolveUrl and launches it with
                // Process.Start. Any exception from either step is swallowed, so the window
                // carries on without help.
                Process.Start(Paths.ResolveUrl("tspath://help/LicenseAdministration/Default.htm"));
            }
            catch {
                // do nothing
            }
        }

        public void ShowMessage(string message)
        {
            MessageBox.Show(this, message, Title, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public bool DisplayDeauthorizeServerMessage()
        {
            // Returns true only when the user answers Yes.
            return MessageBox.Show(this, Properties.Resources.DeauthorizeServerMessage, Title, MessageBoxButton.YesNo,
                       MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        public AllocationCountResult DisplayUseAllocationWindow(string message)
        {
            // Initialize presets the result to Cancel before the dialog is shown. Closing it
            // without pressing a button therefore returns Cancel.
            var useAllocationWindow = new UseAllocationWindow {
                Owner = this
            };
            useAllocationWindow.Initialize(message);
            useAllocationWindow.ShowDialog();
            return useAllocationWindow.Result;
        }

        public void SetWaitCursor(bool on)
        {
            // Overrides the cursor for the whole application. Passing false clears the override
            // and restores normal cursors.
            Mouse.OverrideCursor = on ? Cursors.Wait : null;
        }

        public CustomPopupPlacement[] GetDropDownSubmenuPopupPlacement(Size sizePopup, Size sizeTarget, Point ptOffset)
        {
            // Places the popup's top-left corner at (target width − popup width, target height),
            // so its right edge lines up with the target's right edge just below it. For example,
            // a popup 200 wide under a target 80 wide and 24 high lands at (−120, 24).
            var popupPlacement = new CustomPopupPlacement {
                Point = new Point(sizeTarget.Width - sizePopup.Width, sizeTarget.Height)
            };
            return new[] {popupPlacement};
        }

        public void ShowDependencyMessages()
        {
            // Each warning gets its own modal warning box, shown one after another.
            ViewModel.GetDependencyWarnings()
                .ToList()
                .ForEach(ShowError);
        }

        /// <summary>
        /// The load sequence runs in a fixed order: child view models are wired, registration is
        /// updated, the system ID is generated and all data is refreshed. Only after that is the
        /// header checked and messages shown. Being async void, any exception not caught below
        /// escapes to the dispatcher.
        /// </summary>
        private async void OnWindowLoaded(object sender, RoutedEventArgs args)
        {
            // The wait indicator stays visible across the await. It is hidden only on the success
            // path, because both failure paths shut the application down.
            InitialLoadWait.Visibility = Visibility.Visible;
            LicenseInfoControl.ViewModel = ViewModel.LicenseInfoViewModel;
            MobileLicenseControl.ViewModel = ViewModel.MobileLicenseViewModel;

            try {
                await ViewModel.AutoUpdateMissingRegistrationAsync();
            }
            catch (CommunicationFailureException exception) {
                // Only CommunicationFailureException is handled here. The box, which has no owner,
                // shows the exception text, a blank line and a resource hint, and the application
                // then exits.
                MessageBox.Show($"{exception.Message}{Environment.NewLine}{Environment.NewLine}{Properties.Resources.FailedToConnectToLicenseService}",
                    "Failed to Connect", MessageBoxButton.OK, MessageBoxImage.Error);
                Application.Current.Shutdown();
                return;
            }

            ViewModel.GenerateSystemID();

            try {
                ViewModel.RefreshAllData();
            }
            catch (Exception exception) {
                // Any exception from RefreshAllData is shown in full, stack trace included, before
                // the application ends.
                MessageBox.Show(exception.ToString());
                Application.Current.Shutdown();
                return;
            }

            InitialLoadWait.Visibility = Visibility.Collapsed;

            // If the client ID or the registration name came back empty after the refresh, both
            // header boxes are opened for editing and the view model is told the registration info
            // changed.
            if (string.IsNullOrEmpty(ClientId.Text) || string.IsNullOrEmpty(RegistrationName.Text)) {
                UnlockHeaderInfo();
                ViewModel.RaiseRegistrationInfoChange();
            }

            ViewModel.UpdateButtonsVisibility();
            ShowExpirationMessages();
            ShowDependencyMessages();
        }

        /// <summary>
        /// Each message is a pair of text (Item1) and key (Item2). A message without a key is shown
        /// as a plain information box. One with a key goes to a DontShowAgainWindow, and the keys
        /// the user ticks are passed to SetExpDontShow in a single call, which is skipped when none
        /// were ticked.
        /// </summary>
        private void ShowExpirationMessages()
        {
            var expirationMessages = ViewModel.GetExpirationMessages();
            var dontShowMessages = new Collection<string>();
            foreach (var expirationMessage in expirationMessages) {
                if (string.IsNullOrEmpty(expirationMessage.Item2)) {
                    ShowMessage(expirationMessage.Item1);
                    continue;
                }

                var w = new DontShowAgainWindow {
                    Title = Title,
                    Message = expirationMessage.Item1
                };

                var result = w.ShowDialog();
                // True means the user ticked the don't-show box before closing.
                if (result == true) {
                    dontShowMessages.Add(expirationMessage.Item2);
                }
            }

            if (dontShowMessages.Count > 0) {
                ViewModel.SetExpDontShow(dontShowMessages);
            }
        }

        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            // Closing goes ahead without a prompt when neither child view model has unsaved
            // changes.
            var licenseInfoIsDirty = ViewModel.LicenseInfoViewModel.IsDirty;
            var mobileLicenseInfoIsDirty = ViewModel.MobileLicenseViewModel.IsDirty;

            if (!licenseInfoIsDirty && !mobileLicenseInfoIsDirty) {
                return;
            }

            var exitWindow = new ExitWindow() {
                Owner = this, MessageBlock = {
                    Text = Properties.Resources.ExitWithoutSavingMessage
                }
            };

            exitWindow.ShowDialog();
            // Yes calls RefreshLicenseInfo and cancels the close unless it returns Success. Cancel
            // keeps the window open. Any other answer lets the window close.
            switch (exitWindow.Result) {
                case MessageBoxResult.Yes: {
                    if (ViewModel.RefreshLicenseInfo() != PhoneHomeResult.Success) {
                        e.Cancel = true;
                    }

                    break;
                }
                case MessageBoxResult.Cancel:
                    e.Cancel = true;
                    break;
                default: {
                    break;
                }
            }
        }
    }
}
