using System.Collections.ObjectModel;
using AdminUI.Models;

namespace AdminUI.ViewModels
{
    /// <summary>The replication settings page: the companies and whether each is replicated.</summary>
    public class DatabaseSettingsViewModel : BaseViewModel
    {
        private readonly MainViewModel _main;

        public DatabaseSettingsViewModel(MainViewModel main)
        {
            _main = main;
        }

        public Collection<CompanyModel> Companies { get; private set; } = new Collection<CompanyModel>();

        public CompanyModel SelectedCompany { get; set; }

        public void ReloadCompanies()
        {
            Companies = _main.CompanyRepo == null ? new Collection<CompanyModel>() : _main.CompanyRepo.All;
            OnPropertyChanged(nameof(Companies));
        }
    }
}
