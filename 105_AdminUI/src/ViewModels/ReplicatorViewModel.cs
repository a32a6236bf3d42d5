/*
 * Lists the replicated companies and starts or stops replication for the selected one, reloading
 * the list after each action so the page shows the resulting state.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using AdminUI.Models;
using VelreLor.MvvmInfrastructure.Commands;

namespace AdminUI.ViewModels
{
    /// <summary>The replicator page: each replicated company's state, and starting or stopping its replicator.</summary>
    public class ReplicatorViewModel : BaseViewModel
    {
        private readonly MainViewModel _main;

        public ReplicatorViewModel(MainViewModel main)
        {
            _main = main;
            // Both commands are enabled only for a selected company whose IsInDatabase is true.
            StartCommand = new RelayCommand(_ => Run(c => _main.Services.Replication.StartReplicate(c)), _ => SelectedCompany != null && SelectedCompany.IsInDatabase);
            StopCommand = new RelayCommand(_ => Run(c => _main.Services.Replication.StopReplicate(c)), _ => SelectedCompany != null && SelectedCompany.IsInDatabase);
        }

        public Collection<CompanyModel> Companies { get; private set; } = new Collection<CompanyModel>();

        public CompanyModel SelectedCompany { get; set; }

        public ICommand StartCommand { get; }

        public ICommand StopCommand { get; }

        public void ReloadCompanies()
        {
            // CompanyRepo stays null until MainViewModel finds a replication server; the list is
            // then empty rather than null.
            Companies = _main.CompanyRepo == null ? new Collection<CompanyModel>() : _main.Services.Replication.GetCompanyList(_main.CompanyRepo);
            // Companies is replaced rather than changed in place, so the change must be announced
            // for the binding to pick up the new collection.
            OnPropertyChanged(nameof(Companies));
        }

        private void Run(System.Action<CompanyModel> action)
        {
            action(SelectedCompany);
            ReloadCompanies();
        }
    }
}
