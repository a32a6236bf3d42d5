/*
 * Holds the licence grid's rows, read from the admin service the first time LicenseInfoList is
 * read and replaced by each Refresh, which tells the view the list changed.
 */
using System.Collections.ObjectModel;
using VelreLor.LicenseAdmin.Core.Entities;
using VelreLor.LicenseAdmin.Core.Interfaces;
using VelreLor.MvvmInfrastructure.ViewModels;

namespace VelreLor.LicenseAdmin.ViewModels.ViewModels
{
    /// <summary>The licence grid: the licences the server holds, read on first use and again on Refresh.</summary>
    public class LicenseInfoViewModel : ViewModelBase
    {
        private readonly ILicenseAdminService _licenseAdminService;
        /// <summary>
        /// Null until the first read; the getter then fills it through Refresh.
        /// </summary>
        private ObservableCollection<LicenseInfoRow> _licenseInfoList;

        public LicenseInfoViewModel(ILicenseAdminService licenseAdminService)
        {
            _licenseAdminService = licenseAdminService;
        }

        public bool IsDirty { get; set; }

        public ObservableCollection<LicenseInfoRow> LicenseInfoList => _licenseInfoList ?? Refresh();

        public ObservableCollection<LicenseInfoRow> Refresh()
        {
            // A new collection each time, so the change notice makes the grid bind to the new
            // rows.
            _licenseInfoList = new ObservableCollection<LicenseInfoRow>(_licenseAdminService.LicenseInfo);
            RaisePropertyChanged(nameof(LicenseInfoList));
            return _licenseInfoList;
        }
    }
}
