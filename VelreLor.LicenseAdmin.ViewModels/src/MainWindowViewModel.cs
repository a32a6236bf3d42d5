/*
 * Drives the main window: it builds the child view models on the two services, exposes the
 * registration header and runs phone home and offline licence files through the admin service.
 * Their outcomes go through ShowResult, which on success reloads the licence grid, mobile grid and
 * header, and otherwise hands the result to View. View is optional; with none set, a failure is
 * not shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Sage.ELNETIA.Licensing.Interfaces;
using VelreLor.LicenseAdmin.Core;
using VelreLor.LicenseAdmin.Core.Interfaces;
using VelreLor.LicenseAdmin.ViewModels.ViewModelViews;
using VelreLor.MvvmInfrastructure.Commands;
using VelreLor.MvvmInfrastructure.ViewModels;

namespace VelreLor.LicenseAdmin.ViewModels.ViewModels
{
    /// <summary>
    /// The main window: the registration header, the licence and mobile-licence grids, phoning home to save, and
    /// applying an offline licence file. A refused answer is handed to the window, which shows its message.
    /// </summary>
    public class MainWindowViewModel : ViewModelBase
    {
        private readonly ILicenseAdminService _licenseAdminService;
        /// <summary>
        /// Keys the user chose to hide, filled by SetExpDontShow.
        /// </summary>
        private readonly HashSet<string> _expirationMessagesNotShown = new HashSet<string>();
        private RelayCommand _openLicenseFileCommand;

        public MainWindowViewModel(ILicenseAdminService licenseAdminService, IMobileLicenseService mobileLicenseService)
        {
            _licenseAdminService = licenseAdminService;
            LicenseInfoViewModel = new LicenseInfoViewModel(licenseAdminService);
            MobileLicenseViewModel = new MobileLicenseViewModel(mobileLicenseService);
            AdvancedOptionsViewModel = new AdvancedOptionsViewModel();
        }

        public IMainWindowViewModelView View { get; set; }

        public LicenseInfoViewModel LicenseInfoViewModel { get; }

        public MobileLicenseViewModel MobileLicenseViewModel { get; }

        public AdvancedOptionsViewModel AdvancedOptionsViewModel { get; }

        /// <summary>
        /// Null while the service has no registration, so the header shows nothing.
        /// </summary>
        public string ClientId => _licenseAdminService.RegistrationInfo?.ClientId;

        public string RegistrationName => _licenseAdminService.RegistrationInfo?.RegistrationName;

        public string SystemID { get; private set; }

        /// <summary>
        /// Made on first read and always enabled.
        /// </summary>
        public RelayCommand OpenLicenseFileCommand => _openLicenseFileCommand ?? (_openLicenseFileCommand = new RelayCommand(o => OpenLicenseFile(), o => true));

        public string GetServerName() => _licenseAdminService.ServerName;

        /// <summary>A registered server that holds no licences yet phones home at once to fetch them.</summary>
        public async Task AutoUpdateMissingRegistrationAsync()
        {
            // Skips an unregistered server and one that already holds licences.
            if (_licenseAdminService.RegistrationInfo == null || _licenseAdminService.LicenseInfo.Any())
            {
                return;
            }
            // PhoneHome runs on a pool thread; a failure is handed to View and a success refreshes
            // nothing here.
            var result = await Task.Run(() => _licenseAdminService.PhoneHome());
            if (result != PhoneHomeResult.Success)
            {
                View?.DisplayUpdateEntitlementsResultError(result);
            }
        }

        /// <summary>This machine's ID: a digest of the licence server's name.</summary>
        public void GenerateSystemID()
        {
            using (var md5 = MD5.Create())
            {
                // MD5's 16-byte digest fills a Guid exactly, so the same server name always gives
                // the same upper-case ID.
                SystemID = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(GetServerName()))).ToString().ToUpperInvariant();
            }
            RaisePropertyChanged(nameof(SystemID));
        }

        public void RefreshAllData()
        {
            LicenseInfoViewModel.Refresh();
            // The licence grid was just reloaded, so it has no pending edits; Initialize clears
            // the mobile grid's flag the same way.
            LicenseInfoViewModel.IsDirty = false;
            MobileLicenseViewModel.Initialize();
            RaiseRegistrationInfoChange();
        }

        public void RaiseRegistrationInfoChange()
        {
            RaisePropertyChanged(nameof(ClientId));
            RaisePropertyChanged(nameof(RegistrationName));
        }

        public void UpdateButtonsVisibility()
        {
            // Announcing the command property makes bound buttons read it again.
            RaisePropertyChanged(nameof(OpenLicenseFileCommand));
        }

        /// <summary>Message and the key that hides it; the licences carry no expiry dates, so there are none.</summary>
        public IEnumerable<Tuple<string, string>> GetExpirationMessages()
        {
            return Enumerable.Empty<Tuple<string, string>>();
        }

        public void SetExpDontShow(Collection<string> keys)
        {
            // Keys already hidden are ignored; a null collection throws.
            _expirationMessagesNotShown.UnionWith(keys);
        }

        public IEnumerable<string> GetDependencyWarnings()
        {
            return Enumerable.Empty<string>();
        }

        /// <summary>Phones home with the registration and allocation chosen; a refusal is shown by the window.</summary>
        public PhoneHomeResult RefreshLicenseInfo()
        {
            View?.SetWaitCursor(true);
            PhoneHomeResult result;
            try
            {
                // The finally restores the cursor even when PhoneHome throws, and the exception
                // then skips ShowResult.
                result = _licenseAdminService.PhoneHome();
            }
            finally
            {
                View?.SetWaitCursor(false);
            }
            ShowResult(result);
            return result;
        }

        private void OpenLicenseFile()
        {
            var fileName = View?.GetLicenseFileLocation();
            // No view or an empty pick means the user backed out, and nothing is applied.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            ShowResult(_licenseAdminService.ApplyOfflineLicenseFile(fileName));
        }

        private void ShowResult(PhoneHomeResult result)
        {
            // A failure leaves the grids and header as they were.
            if (result != PhoneHomeResult.Success)
            {
                View?.DisplayUpdateEntitlementsResultError(result);
                return;
            }
            RefreshAllData();
        }
    }
}
