/*
 * Provides a base view model that raises property change notifications, tracks a busy flag and
 * runs a lazily created load command. The command calls the overridable LoadAsync, marks the
 * instance loaded on success and bumps a counter shared by all view models.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;

using VelreLor.MvvmInfrastructure.Commands;

namespace AdminUI.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        private ICommand _loadedCommand;
        private bool _loaded;
        private bool _isBusy;
        /// <summary>
        /// Being static, this counts successful loads across every instance of every derived view
        /// model, and only this class can change it.
        /// </summary>
        protected static int LoadedCount { get; private set; }
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual bool IsBusy
        {
            get => _isBusy;
            protected set
            {
                // Raises the event only on an actual change, so setting the same value twice
                // notifies once.
                if (_isBusy != value)
                {
                    _isBusy = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Created on first access and reused afterward, so every binding gets the same command
        /// instance.
        /// </summary>
        public ICommand LoadedCommand => _loadedCommand ??
                                         (_loadedCommand = new RelayCommand(
                                             async x =>
                                             {
                                                 // A true parameter skips loading once a load has
                                                 // succeeded, while false, null or any other value
                                                 // loads again.
                                                 if (x is bool b && b && _loaded)
                                                     return;

                                                 // A NullReferenceException from LoadAsync clears the
                                                 // loaded flag and leaves the counter unchanged;
                                                 // other exceptions are not caught here.
                                                 try
                                                 {
                                                     await LoadAsync();
                                                 }
                                                 catch (NullReferenceException)
                                                 {
                                                     _loaded = false;
                                                     return;
                                                 }

                                                 _loaded = true;

                                                 LoadedCount += 1;
                                             }));

        /// <summary>
        /// Completes at once; derived classes override it to do their loading.
        /// </summary>
        public virtual async Task LoadAsync()
        {
            await Task.FromResult(0);
        }

        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification = "Can not apply CallerMemberName attribute to parameters that are not specified as optional")]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChangedAll()
        {
            OnPropertyChanged(string.Empty);
        }
    }
}
