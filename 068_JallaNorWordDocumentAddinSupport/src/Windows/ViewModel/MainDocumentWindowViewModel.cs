/*
 * Backs the window that lists Word templates and starts document and template actions from that
 * list. The constructor resolves five services from the Unity container and stops at the first one
 * that is missing. Setting UserTemplateDirectory then fills TemplateFilenames with the .docx files
 * in that folder whose cached document type matches the plugin's. Commands are built lazily and
 * are gated on the plugin's permissions and on a template being selected. Most of them act only
 * through View, which the caller assigns after construction and which may be null. Adding or
 * deleting a template rebuilds the list afterwards.
 */
using Microsoft.Practices.Unity;
using JallaNor.WordDocumentAddinSupport.Interfaces;
using JallaNor.WordDocumentAddinSupport.Properties;
using JallaNor.WordIntegration.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using Sage.Configuration;
using VelreLor.MvvmInfrastructure.Commands;
using VelreLor.MvvmInfrastructure.ViewModels;
using JallaNor.WordDocumentAddinSupport.WordDocuments;

namespace JallaNor.WordDocumentAddinSupport.Windows.ViewModel
{
    public class MainDocumentWindowViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Passed through the View to the new document and new template dialogs.
        /// </summary>
        UnityContainer _container;
        private IWordPluginDataService _wordPluginDataService;
        private IWordIntegrationPaths _wordIntegrationPathsService;
        private IServerDocumentService _serverDocumentService;
        private IFileService _fileService;
        private IWordProcessService _wordProcessService;

        private RelayCommand _helpCommand;
        private RelayCommand _refreshListCommand;
        private RelayCommand _newDocumentCommand;
        private RelayCommand _newTemplateCommand;
        private RelayCommand _editTemplateCommand;
        private RelayCommand _deleteTemplateCommand;
        private RelayCommand _closeCommand;

        private ObservableCollection<string> _listTemplateFilenames;
        /// <summary>
        /// Empty until the setter runs, because the list is only built when UserTemplateDirectory
        /// is assigned and not in the constructor.
        /// </summary>
        private string _strTemplateDirectory = "";
        private string _helpTopic = "word/win_doc_designer.htm";

        /// <summary>
        /// Each service is checked with IsRegistered before Resolve, so a missing registration
        /// throws ArgumentNullException named after that interface. The checks run in field order,
        /// so only the first missing service is reported.
        /// </summary>
        public MainDocumentWindowViewModel(UnityContainer container)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            _container = container;

            if (container.IsRegistered<IWordPluginDataService>())
            {
                _wordPluginDataService = container.Resolve<IWordPluginDataService>();
            }
            else
            {
                throw new ArgumentNullException("IWordPluginDataService");
            }

            if (container.IsRegistered<IWordIntegrationPaths>())
            {
                // The same instance goes to the private field and to the public
                // WordIntegrationPaths property, which the commands read.
                _wordIntegrationPathsService = WordIntegrationPaths = container.Resolve<IWordIntegrationPaths>();
            }
            else
            {
                throw new ArgumentNullException("IWordIntegrationPaths");
            }

            if (container.IsRegistered<IServerDocumentService>())
            {
                _serverDocumentService = container.Resolve<IServerDocumentService>();
            }
            else
            {
                throw new ArgumentNullException("IServerDocumentService");
            }

            if (container.IsRegistered<IFileService>())
            {
                _fileService = container.Resolve<IFileService>();
            }
            else
            {
                throw new ArgumentNullException("IFileService");
            }

            if (container.IsRegistered<IWordProcessService>())
            {
                _wordProcessService = container.Resolve<IWordProcessService>();
            }
            else
            {
                throw new ArgumentNullException("IWordProcessService");
            }

            // Starts empty and stays empty until UserTemplateDirectory is assigned.
            TemplateFilenames = new ObservableCollection<string>();
        }

        /// <summary>
        /// Leaves every service null, so members that read a service, such as EntitiesLabel or the
        /// permission checks, throw if used on an instance built this way.
        /// </summary>
        public MainDocumentWindowViewModel() { }

        /// <summary>
        /// Assigned by the caller after construction. Each command body that uses it checks for
        /// null first and skips the UI step when it is unset.
        /// </summary>
        public IMainDocumentWindowViewModelView View { get; set; }

        public string HelpTopic { get { return _helpTopic; } }

        public string UserTemplateDirectory
        {
            get { return _strTemplateDirectory; }
            // The field is set first because the trust call and the list rebuild both read the
            // property. The rebuild runs on every assignment, even when the path is the same.
            set
            {
                _strTemplateDirectory = value;
                OfficeIntegrationService.EnsureFolderIsTrusted(UserTemplateDirectory, OfficeIntegrationService.TemplateFolderLocationDescription);
                RaisePropertyChanged("UserTemplateDirectory");
                UpdateTemplateFilenames();
            }
        }
        public string SelectedTemplateFilename { get; set; }

        /// <summary>
        /// Gives only the text for the disabled state. The permission message wins when both
        /// conditions fail; otherwise the reason must be the missing selection.
        /// </summary>
        public string DisabledNewDocumentTooltip
        {
            get
            {
                if (!HasPermissionForCreateDocuments)
                {
                    return Resources.NO_PERMISSION_CREATE_DOCUMENTS;
                }

                return Resources.DISABLED_UNTIL_SELECTED_TEMPLATE;
            }
        }

        public string DisabledNewTemplateTooltip
        {
            get
            {
                if (!HasPermissionForManageTemplates)
                {
                    return Resources.NO_PERMISSION_MANAGE_TEMPLATES;
                }

                // Permission is the only condition on NewTemplateCommand, so with permission there
                // is no disabled reason to show.
                return string.Empty;
            }
        }

        public string DisabledEditTemplateTooltip
        {
            get
            {
                if (!HasPermissionForManageTemplates)
                {
                    return Resources.NO_PERMISSION_MANAGE_TEMPLATES;
                }

                return Resources.DISABLED_UNTIL_SELECTED_TEMPLATE;
            }
        }
        public string DisabledDeleteTemplateTooltip
        {
            get
            {
                if (!HasPermissionForManageTemplates)
                {
                    return Resources.NO_PERMISSION_MANAGE_TEMPLATES;
                }

                return Resources.DISABLED_UNTIL_SELECTED_TEMPLATE;
            }
        }

        /// <summary>
        /// Refreshes replace the whole collection rather than editing it, so bindings learn of each
        /// refresh through this property's change notification.
        /// </summary>
        public ObservableCollection<string> TemplateFilenames
        {
            get { return _listTemplateFilenames; }
            set
            {
                _listTemplateFilenames = value;
                RaisePropertyChanged("TemplateFilenames");
            }
        }

        public string EntitiesLabel { get { return _wordPluginDataService.EntitiesLabel; } }

        public IWordIntegrationPaths WordIntegrationPaths { get; private set; }

        public bool NewDocumentCommandCanExecute
        {
            get { return HasPermissionForCreateDocuments && IsTemplateSelected; }
        }

        public bool NewTemplateCommandCanExecute
        {
            get { return HasPermissionForManageTemplates; }
        }

        public bool EditTemplateCommandCanExecute
        {
            get { return HasPermissionForManageTemplates && IsTemplateSelected; }
        }

        public bool DeleteTemplateCommandCanExecute
        {
            get { return HasPermissionForManageTemplates && IsTemplateSelected; }
        }

        /// <summary>
        /// Joins with a single backslash: directory C:\Templates and selection Letter.docx give
        /// C:\Templates\Letter.docx. Only meaningful while IsTemplateSelected is true.
        /// </summary>
        private string FullSelectedTemplateFilename { get { return UserTemplateDirectory + "\\" + SelectedTemplateFilename; } }

        /// <summary>
        /// Only null means no selection. An empty string counts as selected and would yield the
        /// directory plus a trailing backslash.
        /// </summary>
        private bool IsTemplateSelected
        {
            get { return SelectedTemplateFilename != null; }
        }

        private bool HasPermissionForManageTemplates
        {
            get { return _wordPluginDataService.HasPermissionForManageTemplates; }
        }

        private bool HasPermissionForCreateDocuments
        {
            get { return _wordPluginDataService.HasPermissionForCreateDocuments; }
        }

        /// <summary>
        /// Created on first access and cached, so bindings always get the same command instance.
        /// The second delegate is the can-execute check.
        /// </summary>
        public RelayCommand HelpCommand
        {
            get
            {
                return _helpCommand
                    ?? (_helpCommand = new RelayCommand((obj) =>
                    {
                        if (View != null)
                        {
                            View.ShowHelp(_helpTopic);
                        }
                    },
                    (obj) => { return true; }));
            }
        }

        public RelayCommand RefreshListCommand
        {
            get
            {
                return _refreshListCommand
                    ?? (_refreshListCommand = new RelayCommand((obj) =>
                    {
                        UpdateTemplateFilenames();
                    },
                    (obj) => { return true; }));
            }
        }

        /// <summary>
        /// Can-execute reads NewDocumentCommandCanExecute on every query, so permission and
        /// selection are evaluated at that moment.
        /// </summary>
        public RelayCommand NewDocumentCommand
        {
            get
            {
                return _newDocumentCommand
                    ?? (_newDocumentCommand = new RelayCommand((obj) =>
                    {
                        if (View != null)
                        {
                            View.ShowNewDocumentDialog(_container, FullSelectedTemplateFilename, UserTemplateDirectory);
                        }
                    },
                    (obj) => { return NewDocumentCommandCanExecute; }));
            }
        }

        public RelayCommand NewTemplateCommand
        {
            get
            {
                return _newTemplateCommand
                    ?? (_newTemplateCommand = new RelayCommand((obj) =>
                    {
                        if (View != null)
                        {
                            View.ShowNewTemplateDialog(_container, WordIntegrationPaths.FullMasterTemplateFilename, UserTemplateDirectory);
                        }
                        // Runs after the dialog call even when there is no View, so a template
                        // saved through the dialog can appear in the list.
                        UpdateTemplateFilenames();
                    },
                    (obj) => { return NewTemplateCommandCanExecute; }));
            }
        }

        public RelayCommand EditTemplateCommand
        {
            get
            {
                return _editTemplateCommand
                    ?? (_editTemplateCommand = new RelayCommand((obj) =>
                    {
                        // Does not go through the View. The template is opened via the process
                        // service together with the plugin's context information.
                        DocumentHelper.OpenTemplateDocument(WordIntegrationPaths, _wordProcessService, FullSelectedTemplateFilename, _wordPluginDataService.ContextInformation);
                    },
                    (obj) => { return EditTemplateCommandCanExecute; }));
            }
        }

        public RelayCommand DeleteTemplateCommand
        {
            get
            {
                return _deleteTemplateCommand
                    ?? (_deleteTemplateCommand = new RelayCommand((obj) =>
                    {
                        // Deletion requires the confirmation prompt, so with no View nothing is
                        // deleted.
                        if (View != null)
                        {
                            if (View.ShowPromptMessage(string.Format(Resources.ARE_YOU_SURE_DELETE_TEMPLATE, SelectedTemplateFilename), Resources.DELETE_TEMPLATE_CAPTION))
                            {
                                // A failure in the delete or in the following refresh reaches the
                                // same handler and shows the could-not-delete message with the
                                // selected name.
                                try
                                {
                                    _fileService.Delete(FullSelectedTemplateFilename);
                                    UpdateTemplateFilenames();
                                }
                                catch (Exception)
                                {
                                    View.ShowMessage(string.Format(Resources.COULD_NOT_DELETE_TEMPLATE, SelectedTemplateFilename), false);
                                }
                            }
                        }
                    },
                    (obj) => { return DeleteTemplateCommandCanExecute; }));
            }
        }

        public RelayCommand CloseCommand
        {
            get
            {
                return _closeCommand
                    ?? (_closeCommand = new RelayCommand((obj) =>
                    {
                        if (View != null)
                        {
                            View.CloseView();
                        }
                    },
                    (obj) => { return true; }));
            }
        }

        /// <summary>
        /// Lists *.docx files in UserTemplateDirectory and keeps those whose cached document type
        /// equals the plugin's DocumentType, storing bare file names. An IOException on one file
        /// skips that file and sets a flag; any other per-file failure skips it silently. If
        /// listing the directory itself fails, for example with an empty or missing path, the outer
        /// catch leaves TemplateFilenames unchanged. Example: three files, one matching, one of
        /// another type and one locked, give a one-name list and a single warning.
        /// </summary>
        private void UpdateTemplateFilenames()
        {
            var blnReadError = false;

            try
            {
                var aFullFilenames = Directory.GetFiles(UserTemplateDirectory, "*.docx");

                var lstStrFilenames = new List<string>();
                foreach (var strFullFilename in aFullFilenames)
                {
                    var strFilename = Path.GetFileName(strFullFilename);

                    try
                    {
                        // Only look at files that match the current document type
                        if (_serverDocumentService.GetCachedDocumentType(strFullFilename) == _wordPluginDataService.DocumentType)
                        {
                            lstStrFilenames.Add(strFilename);
                        }
                    }
                    catch (IOException)  // File is open - So can't tell if we should add it to the list
                    {
                        blnReadError = true;
                    }
                    catch { }
                }
                // Assigned once per refresh after the loop, so bindings see one replacement.
                TemplateFilenames = new ObservableCollection<string>(lstStrFilenames);
            }
            catch { }

            // Warn if we couldn't read any file, as it might be one to show
            if (blnReadError && View != null)
            {
                View.ShowMessage(Resources.TEMPLATES_OPEN_IN_WORD_NOT_DISPLAYED, false);
            }
        }

        /// <summary>
        /// Standard dispose pattern. Dispose(bool) holds no cleanup here and is virtual so
        /// subclasses can add their own.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
