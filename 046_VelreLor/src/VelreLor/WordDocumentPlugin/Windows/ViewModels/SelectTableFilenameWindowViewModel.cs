/*
 * Holds the state for choosing one table filename from a list: a description, the filenames and
 * the selected name. OK and Cancel raise CloseViewEvent carrying DialogResult true or false, and
 * Help raises ShowHelpEvent with a fixed help topic. OK can execute only while a non-empty
 * filename is selected. Each command is built on first access and then reused.
 */
using VelreLor.MvvmInfrastructure.Commands;
using VelreLor.MvvmInfrastructure.ViewModels;
using VelreLor.WordDocumentPlugin.Services;
using JallaNor.WordDocumentAddinSupport.Events;
using JallaNor.WordDocumentAddinSupport.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace VelreLor.WordDocumentPlugin.Windows.ViewModels
{
    public class SelectTableFilenameWindowViewModel : ViewModelBase
    {
        private RelayCommand                     _helpCommand;
        private RelayCommand                     _okCommand;
        private RelayCommand                     _cancelCommand;
        private ObservableCollection<string>     _listTableFilenames;
        private string                           _strTableFilenamesDescription = "";

        public event CloseViewEventHandler                 CloseViewEvent;
        public event ShowHelpEventHandler                  ShowHelpEvent;

        public SelectTableFilenameWindowViewModel(string strDescriptionText, List<string> listTableFilenames)
        {
            // Only the description is checked; a null filename list would make the
            // ObservableCollection constructor throw ArgumentNullException.
            if (string.IsNullOrEmpty(strDescriptionText))
                throw new ArgumentException("strDescriptionText");

            TableFilenamesDescription = strDescriptionText;
            // The collection copies the list's items, so later changes to the passed list do not
            // appear in the dialog.
            TableFilenames            = new ObservableCollection<string>(listTableFilenames);
        }

        public string HelpTopic
        {
            get
            {
                return "XYZ/select_table_filename_window.htm";
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification; OK's CanExecute reads it each time it
        /// is queried.
        /// </summary>
        public string SelectedTableFilename
        {
            get;
            set;
        }

        public string DisabledOKButtonTooltipText
        {
            get
            {
                // Read from the plugin's resource strings on each access.
                return VelreLor.WordDocumentPlugin.Properties.Resources.DisabledUntilTableFilenameSelectedTooltipText;
            }
        }

        public string TableFilenamesDescription
        {
            get
            {
                return _strTableFilenamesDescription;
            }
            set
            {
                // Notifies only when the text actually changes, avoiding redundant PropertyChanged
                // events.
                if (value != _strTableFilenamesDescription)
                {
                    _strTableFilenamesDescription = value;
                    RaisePropertyChanged("TableFilenamesDescription");
                }
            }
        }

        public ObservableCollection<string> TableFilenames
        {
            get
            {
                return _listTableFilenames;
            }
            set
            {
                // Comparison is by reference, so a different collection with the same items still
                // raises a notification.
                if (value != _listTableFilenames)
                {
                    _listTableFilenames = value;
                    RaisePropertyChanged("TableFilenames");
                }
            }
        }

        private bool IsTableFilenameSelected
        {
            get
            {
                return !string.IsNullOrEmpty(SelectedTableFilename);
            }
        }

        public RelayCommand HelpCommand
        {
            get
            {
                // The first get creates and caches the command, so bindings and code-behind share
                // one instance.
                return _helpCommand ??
                    (_helpCommand = new RelayCommand(
                        (obj) =>
                        {
                            // With no subscriber Help does nothing; the args carry HelpTopic for
                            // whoever shows help.
                            if (ShowHelpEvent != null)
                                ShowHelpEvent(this, new ShowHelpEventHandlerArgs()
                                                    {
                                                        HelpTopic = this.HelpTopic
                                                    });
                        },
                        (obj) => true));
            }
        }

        public RelayCommand OKCommand
        {
            get
            {
                // Example: SelectedTableFilename null or "" keeps OK disabled, while any non-empty
                // name enables it.
                return _okCommand ??
                    (_okCommand = new RelayCommand(
                        (obj) =>
                        {
                            if (CloseViewEvent != null)         //Which it always should be
                                CloseViewEvent(this, new CloseViewEventHandlerArgs()
                                                     {
                                                         DialogResult = true
                                                     });
                        },
                        (obj) => IsTableFilenameSelected));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                // Cancel is always executable and reports DialogResult false, which the window
                // assigns before closing.
                return _cancelCommand ??
                    (_cancelCommand = new RelayCommand(
                        (obj) =>
                        {
                            if (CloseViewEvent != null)         //Which it always should be
                                CloseViewEvent(this, new CloseViewEventHandlerArgs()
                                                     {
                                                         DialogResult = false
                                                     });
                        },
                        (obj) => true));
            }
        }
    }
}
