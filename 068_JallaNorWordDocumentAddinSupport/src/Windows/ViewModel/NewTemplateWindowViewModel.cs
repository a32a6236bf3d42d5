using Microsoft.Practices.Unity;
using JallaNor.WordDocumentAddinSupport.Interfaces;
using VelreLor.MvvmInfrastructure.Commands;
using VelreLor.MvvmInfrastructure.ViewModels;
using JallaNor.WordDocumentAddinSupport.WordDocuments;
using JallaNor.WordIntegration.Interfaces;
using System;

namespace JallaNor.WordDocumentAddinSupport.Windows.ViewModel
{
    /// <summary>
    /// ViewModel for NewTemplateWindow.
    /// </summary>
    public class NewTemplateWindowViewModel : ViewModelBase, IDisposable
    {
        #region Private Member Variables

        /// <summary>
        /// The help command.
        /// </summary>
        private RelayCommand _helpCommand;

        /// <summary>
        /// The ok command.
        /// </summary>
        private RelayCommand _okCommand;

        /// <summary>
        /// The cancel command.
        /// </summary>
        private RelayCommand _cancelCommand;

        /// <summary>
        /// The server document service.
        /// </summary>
        private IServerDocumentService _serverDocumentService;

        /// <summary>
        /// The data service.
        /// </summary>
        private IWordPluginDataService _dataService;

        /// <summary>
        /// The word integration paths service.
        /// </summary>
        private IWordIntegrationPaths _wordIntegrationPathsService;

        /// <summary>
        /// The file service.
        /// </summary>
        private IFileService _fileService;

        /// <summary>
        /// The word process service.
        /// </summary>
        private IWordProcessService _wordProcessService;

        #endregion

        #region Constructors
        /// <summary>
        /// The help topic.
        /// </summary>
        private string _helpTopic = @"word/win_new_template.htm";

        /// <summary>
        /// The help topic of this view model.
        /// </summary>
        public string HelpTopic
        {
            get { return _helpTopic; }
        }

        /// <summary>
        /// Initializes the ViewModel for NewTemplateWindow.
        /// </summary>
        /// <param name="container">The ViewModel's container.</param>
        public NewTemplateWindowViewModel(UnityContainer container)
        {
            // Every service below must be registered in the container. Otherwise construction
            // fails with an ArgumentNullException that names the missing interface.
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            Container = container;

            // Resolve all needed instances.
            if (container.IsRegistered<IWordPluginDataService>())
            {
                _dataService = container.Resolve<IWordPluginDataService>();
            }
            else
            {
                throw new ArgumentNullException("IWordPluginDataService");
            }

            if (container.IsRegistered<IWordIntegrationPaths>())
            {
                // Both the field and the WordIntegrationPaths property are set, because OKCommand
                // passes the property when opening the template.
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
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="NewTemplateWindowViewModel" /> class from being created.
        /// </summary>
        private NewTemplateWindowViewModel()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Reference to View.
        /// </summary>
        public INewTemplateWindowViewModelView View { get; set; }


        /// <summary>
        /// The name of the new template.
        /// </summary>
        public string TemplateFilename { get; set; }

        /// <summary>
        /// The full path and filename of the Master file being used to create the new template.
        /// </summary>
        public string MasterTemplateFilename { get; set; }

        /// <summary>
        /// The full path to the User template directory.
        /// </summary>
        public string UserTemplateDirectory { get; set; }

        /// <summary>
        /// Public property for the tooltip on the OK button when OK is disabled.
        /// </summary>
        public string DisabledOKTooltip 
        { 
            get { return Properties.Resources.DISABLED_UNTIL_ENTERED_FILENAME; } 
        }

        /// <summary>
        /// ViewModel's Container
        /// </summary>
        private UnityContainer Container { get; set; }

        /// <summary>
        /// The full path and filename of the new template.
        /// </summary>
        private string FullTemplateFilename 
        { 
            get
            {
                // The path is plain concatenation: "C:\T" and "a.docx" give "C:\T\a.docx".
                return UserTemplateDirectory + "\\" + TemplateFilename;
            }
        }

        /// <summary>
        /// The WordIntegrationPath.
        /// </summary>
        private IWordIntegrationPaths WordIntegrationPaths { get; set; }

        #endregion

        #region Commands
        /// <summary>
        /// Command to show help.
        /// </summary>
        public RelayCommand HelpCommand
        {
            get
            {
                // The command is created on first access and cached, so every binding gets the
                // same instance.
                return _helpCommand ??
                    (_helpCommand = new RelayCommand(
                    (obj) =>
                    {
                        // Without an attached view, help, OK and cancel show or close nothing.
                        if (View != null)
                        {
                            View.ShowHelp(_helpTopic);
                        }
                    },
                    (obj) => { return true; }
                    ));
            }
        }

        /// <summary>
        /// Command to activate OK behavior.
        /// </summary>
        public RelayCommand OKCommand
        {
            get
            {
                // OK stays disabled while the name is null, empty or whitespace. The empty check
                // in CreateNewTemplate still applies when the command is run directly.
                return _okCommand ??
                    (_okCommand = new RelayCommand(
                    (obj) =>
                    {
                        try
                        {
                            CreateNewTemplate();
                            // The template is opened only after it was created without error. Any
                            // exception skips the open and the close, leaving the dialog up with
                            // the message.
                            DocumentHelper.OpenTemplateDocument(WordIntegrationPaths, _wordProcessService, FullTemplateFilename, _dataService.ContextInformation);
                            if (View != null)
                            {
                                View.CloseView();
                            }
                        }
                        catch (Exception ex)
                        {
                            if (View != null)
                            {
                                // The exception text is shown to the user as is, so resource
                                // messages such as TEMPLATE_ALREADY_EXISTS reach the user
                                // unchanged.
                                View.ShowMessage(ex.Message, false);
                            }
                        }
                    },
                    (obj) => { return !string.IsNullOrWhiteSpace(TemplateFilename); }
                    ));
            }
        }

        /// <summary>
        /// Command to activate cancel behavior.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ??
                    (_cancelCommand = new RelayCommand(
                    (obj) =>
                    {
                        if (View != null)
                        {
                            View.CloseView();
                        }
                    },
                    (obj) => { return true; }
                    ));
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Creates new template.
        /// </summary>
        private void CreateNewTemplate()
        {
            // Make sure a filename was entered.
            if (string.IsNullOrEmpty(TemplateFilename))
            {
                throw new ApplicationException(Properties.Resources.MUST_SPECIFY_TEMPLATE_FILENAME);
            }

            // The extension check ignores case, so "Report.DOCX" is kept as is while "Report"
            // becomes "Report.docx". The bound property itself is changed, so a retry after an
            // error does not append a second ".docx".
            if (!TemplateFilename.ToLower().EndsWith(".docx"))
            {
                TemplateFilename += ".docx";
            }

            // Make sure file doesn't already exist.
            if (_fileService.Exists(FullTemplateFilename))
            {
                throw new ApplicationException(string.Format(Properties.Resources.TEMPLATE_ALREADY_EXISTS, TemplateFilename));
            }

            // Save file.
            _fileService.Copy(MasterTemplateFilename, FullTemplateFilename);

            // Save doctype to new file.
            string doctype = _dataService.DocumentType;
            // The document type is written to the new copy, so this must run after the copy. If it
            // throws, the copied file stays behind and a retry reports that the template already
            // exists.
            _serverDocumentService.SaveDocumentType(FullTemplateFilename, doctype);
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Cleans up resources.
        /// </summary>
        public void Dispose()
        {
            // The standard dispose pattern is used. Suppressing finalization is harmless even
            // though Dispose(bool) releases nothing yet.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cleans up resources.
        /// </summary>
        /// <param name="disposing">Indicates whether explicit disposing is occurring.</param>
        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion
    }
}
