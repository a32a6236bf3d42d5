/*
 * Lists the companies from the main view model's company repository and, for the selected company,
 * runs the creation of its database on the configuration database's server in a progress window,
 * then reloads the list.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using AdminUI.Models;
using AdminUI.ViewModels.ConsoleProgress;
using VelreLor.MvvmInfrastructure.Commands;

namespace AdminUI.ViewModels
{
    /// <summary>
    /// The replication settings page: the companies and whether each is replicated, and the
    /// creation of a replicated company's database on the configuration database's server.
    /// </summary>
    public class DatabaseSettingsViewModel : BaseViewModel
    {
        private readonly MainViewModel _main;

        public DatabaseSettingsViewModel(MainViewModel main)
        {
            _main = main;
            // The command can run only with a configuration database open and a selected company
            // that has replication settings, since IsInDatabase means DatabaseSetting is not null.
            CreateDatabaseCommand = new RelayCommand(_ =>
            {
                _main.ShowProgress(new CreateCompanyDatabaseViewModel(_main.ConfigurationDatabase.Server, SelectedCompany, _main.Services.Replication));
                ReloadCompanies();
            }, _ => _main.ConfigurationDatabase != null && SelectedCompany != null && SelectedCompany.IsInDatabase);
        }

        public Collection<CompanyModel> Companies { get; private set; } = new Collection<CompanyModel>();

        public CompanyModel SelectedCompany { get; set; }

        public ICommand CreateDatabaseCommand { get; }

        public void ReloadCompanies()
        {
            // Without a repository the page shows an empty list, never null; the whole collection
            // is replaced, so bindings learn of it only through the change notice that follows.
            Companies = _main.CompanyRepo == null ? new Collection<CompanyModel>() : _main.CompanyRepo.All;
            OnPropertyChanged(nameof(Companies));
        }
    }
}
