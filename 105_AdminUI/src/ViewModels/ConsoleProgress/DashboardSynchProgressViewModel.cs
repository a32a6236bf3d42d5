/*
 * Runs a dashboard synchronization as a console progress task that cannot be cancelled. Any
 * exception from the synch is caught and kept in Error instead of being thrown, so a caller reads
 * Error once the work ends. A null Error means Synch returned normally.
 */
using System;
using AdminUI.Services;
using AdminUI.Services.Interfaces;

namespace AdminUI.ViewModels.ConsoleProgress
{
    /// <summary>
    /// This view model allows for synchronizing dashboards without a Window or interaction manually of the system admin utility. 
    /// </summary>
    public class DashboardSynchProgressViewModel : ConsoleProgressViewModel
    {
        private IDashboardManager _dashboardManager;
        private Exception _error;

        public DashboardSynchProgressViewModel(IDashboardManager dashboardManager)
        {
            _dashboardManager = dashboardManager;
        }

        public override string Title
        {
            get { return "Dashboard Synchronization Progress"; }
        }

        public Exception Error => _error;

        public override bool CanCancel
        {
            get { return false; }
        }

        public override void DoBackgroundWork()
        {
            try
            {
                _dashboardManager.Synch();
            }
            catch (Exception e)
            {
                _error = e;
            }
        }

        /// <summary>
        /// Does nothing, matching CanCancel, which always reports false.
        /// </summary>
        public override void OnCancel()
        {
            
        }
    }
}
