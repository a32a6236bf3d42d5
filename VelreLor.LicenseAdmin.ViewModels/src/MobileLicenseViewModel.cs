using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using VelreLor.LicenseAdmin.Core.Entities;
using VelreLor.LicenseAdmin.Core.Interfaces;
using VelreLor.MvvmInfrastructure.ViewModels;

namespace VelreLor.LicenseAdmin.ViewModels.ViewModels
{
    /// <summary>The mobile-licence grid: each mobile licence with the users holding its uses, and the users to pick from.</summary>
    public class MobileLicenseViewModel : ViewModelBase
    {
        private readonly IMobileLicenseService _mobileLicenseService;

        public MobileLicenseViewModel(IMobileLicenseService mobileLicenseService)
        {
            _mobileLicenseService = mobileLicenseService;
        }

        public bool IsDirty { get; set; }

        public ObservableCollection<LicenseInfoRow> LicenseInfoList { get; private set; } = new ObservableCollection<LicenseInfoRow>();

        /// <summary>ID, user name, full name and Windows user of each user that can hold a mobile licence.</summary>
        public IList<Tuple<string, string, string, string>> MINOVIOMobileUsers { get; private set; } = new List<Tuple<string, string, string, string>>();

        public void Initialize()
        {
            LicenseInfoList = new ObservableCollection<LicenseInfoRow>(_mobileLicenseService.MobileLicenses);
            MINOVIOMobileUsers = _mobileLicenseService.Users;
            IsDirty = false;
            RaisePropertyChanged(nameof(LicenseInfoList));
        }

        /// <summary>The users for the full list dialog, keyed by ID.</summary>
        public Task<IEnumerable<Tuple<string, string>>> FetchUsersListAsync()
        {
            return Task.FromResult(MINOVIOMobileUsers.Select(u => Tuple.Create(u.Item1, u.Item2 + " - " + u.Item3)));
        }

        /// <summary>The users for a row's lookup field, keyed by user name.</summary>
        public Task<IEnumerable<Tuple<string, string>>> FetchListAsync()
        {
            return Task.FromResult(MINOVIOMobileUsers.Select(u => Tuple.Create(u.Item2, u.Item3)));
        }
    }
}
