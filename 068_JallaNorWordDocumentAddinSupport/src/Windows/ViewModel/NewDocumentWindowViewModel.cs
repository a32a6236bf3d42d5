/*
 * Backs the dialog that creates a new Word document from a chosen template. The constructor
 * resolves the same five services as the template list window and stores the template path.
 * CreateDocumentCommand normalises the entered name, asks about overwriting and the attachment
 * location through the View, and calls CreateNewDocument to copy and prepare the file. Only after
 * a successful creation is the document linked as an attachment if requested, opened and the
 * dialog closed. DocumentFilename, FileSelectedFromDialog and LinkAsAttachment are public settable
 * properties filled from outside before the command runs.
 */
using Microsoft.Practices.Unity;
using JallaNor.WordDocumentAddinSupport.Interfaces;
using JallaNor.WordDocumentAddinSupport.Properties;
using JallaNor.WordIntegration.Interfaces;
using System;
using System.IO;
using System.Windows;
using VelreLor.MvvmInfrastructure.Commands;
using VelreLor.MvvmInfrastructure.ViewModels;
using JallaNor.WordDocumentAddinSupport.WordDocuments;

namespace JallaNor.WordDocumentAddinSupport.Windows.ViewModel
{
    public class NewDocumentWindowViewModel : ViewModelBase, IDisposable
    {
        UnityContainer _container;
        private IWordPluginDataService _wordPluginDataService;
        private IWordIntegrationPaths _wordIntegrationPathsService;
        private IServerDocumentService _serverDocumentService;
        private IFileService _fileService;
        private IWordProcessService _wordProcessService;

        private RelayCommand _helpCommand;
        private RelayCommand _createDocumentCommand;
        private RelayCommand _browseFilenameCommand;
        private RelayCommand _closeCommand;

        private string _strTemplateDirectory = "";
        private string _helpTopic = "word/win_new_document.htm";
        /// <summary>
        /// Not checked in the constructor. An empty value only fails later, when CreateNewDocument
        /// throws ApplicationException.
        /// </summary>
        private string _fullTemplateFilename = string.Empty;

        /// <summary>
        /// Missing registrations throw ArgumentNullException named after the interface, and the
        /// first missing one is reported. The template directory is read from the paths service
        /// afterwards, so that service must already be resolved by then.
        /// </summary>
        public NewDocumentWindowViewModel(UnityContainer container, string fullTemplateFilename)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            _container = container;
            _fullTemplateFilename = fullTemplateFilename;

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

            UserTemplateDirectory = WordIntegrationPaths.UserTemplateDirectory;
            FileSelectedFromDialog = string.Empty;
        }

        /// <summary>
        /// Private, so instances can only come from the constructor that takes a container.
        /// </summary>
        private NewDocumentWindowViewModel() { }

        public INewDocumentWindowViewModelView View { get; set; }
        /// <summary>
        /// Free text: a bare name, a name without an extension or a full path.
        /// CreateDocumentCommand rewrites it in place into a full .docx path.
        /// </summary>
        public string DocumentFilename { get; set; }
        public string UserTemplateDirectory
        {
            get { return _strTemplateDirectory; }
            set
            {
                _strTemplateDirectory = value;
                RaisePropertyChanged("UserTemplateDirectory");
            }
        }

        public string DisabledCreateNewDocumentTooltip { get { return Resources.DISABLED_UNTIL_ENTERED_FILENAME; } }
        public string HelpTopic { get { return _helpTopic; } }

        /// <summary>
        /// Set to empty in the constructor. When DocumentFilename equals it exactly, the overwrite
        /// prompt is skipped.
        /// </summary>
        public string FileSelectedFromDialog { get; set; }
        public bool LinkAsAttachment { get; set; }
        public string DefaultDocumentLocationText { get { return _wordPluginDataService.DefaultDocumentLocationText; } }
        private IWordIntegrationPaths WordIntegrationPaths { get; set; }
        private string CompanyDataFolder { get { return _wordPluginDataService.ContextInformationVariableDictionary["CompanyDataFolder"]; } }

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

        public RelayCommand CreateDocumentCommand
        {
            get
            {
                // Can-execute requires a name that is not whitespace, which keeps null away from
                // AddDotDocx and the Path calls.
                return _createDocumentCommand
                    ?? (_createDocumentCommand = new RelayCommand((obj) =>
                    {
                        // Normalises before the existence check so the check and the copy use the
                        // same path. For example, Letter becomes Letter.docx and then
                        // DefaultDocumentPath\Letter.docx.
                        DocumentFilename = AddDotDocx(DocumentFilename);
                        DocumentFilename = EnsureDirectorySpecified(DocumentFilename);

                        // The comparison is ordinal and case-sensitive, so a path differing only
                        // in case from FileSelectedFromDialog is prompted for. With no View, no
                        // prompt appears and creation goes on.
                        if (DocumentFilename != FileSelectedFromDialog && _fileService.Exists(DocumentFilename))
                        {
                            if (View != null)
                            {
                                var strMessage = string.Format("{0} already exists.{1}Do you want to replace it?",
                                                                Path.GetFileName(DocumentFilename), Environment.NewLine);

                                if (!View.ShowPromptMessage(strMessage, "Confirm Save As", MessageBoxImage.Exclamation))
                                {
                                    return;
                                }
                            }
                        }

                        if (LinkAsAttachment)
                        {
                            // Item1 says whether the location is acceptable and Item2 holds the
                            // question shown when it is not. Declining aborts; with no View,
                            // creation goes ahead.
                            var verifyAttachmentLocation = _wordPluginDataService.VerifyAttachmentLocation(DocumentFilename);
                            if (!verifyAttachmentLocation.Item1 && View != null && !View.ShowPromptMessage(verifyAttachmentLocation.Item2, "", MessageBoxImage.Question))
                            {
                                return;
                            }
                        }

                        // Linking and opening happen only after the file has been created. A
                        // failed link only shows a message, and the document is still opened and
                        // the dialog closed.
                        if (CreateNewDocument())
                        {
                            if (LinkAsAttachment)
                            {
                                if (!_wordPluginDataService.LinkDocumentToEntity(DocumentFilename))
                                {
                                    if (View != null)
                                    {
                                        View.ShowMessage(Resources.CANT_LINK_AS_ATTACHMENT, false);
                                    }
                                }
                            }

                            DocumentHelper.OpenDocument(_wordProcessService, DocumentFilename);

                            if (View != null)
                            {
                                View.CloseView();
                            }
                        }
                    },
                    (obj) => { return !string.IsNullOrWhiteSpace(DocumentFilename); }));
            }
        }

        public RelayCommand BrowseFilenameCommand
        {
            get
            {
                return _browseFilenameCommand
                    ?? (_browseFilenameCommand = new RelayCommand((obj) =>
                    {
                        if (View != null)
                        {
                            View.ShowBrowseFilenameDialog(_wordPluginDataService.DefaultDocumentPath);
                        }
                    },
                    (obj) => { return true; }));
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
        /// Path.GetDirectoryName returns empty for a bare name such as Letter.docx, so only such
        /// names are placed under DefaultDocumentPath. Relative paths like sub\Letter.docx and
        /// rooted paths are left as given.
        /// </summary>
        private string EnsureDirectorySpecified(string strDocumentFilename)
        {
            if (string.IsNullOrEmpty(Path.GetDirectoryName(strDocumentFilename)))
            {
                strDocumentFilename = Path.Combine(_wordPluginDataService.DefaultDocumentPath, strDocumentFilename);
            }

            return strDocumentFilename;
        }

        private bool CreateNewDocument()
        {
            if (string.IsNullOrEmpty(_fullTemplateFilename))
            {
                throw new ApplicationException(Resources.MUST_SPECIFY_TEMPLATE_FILENAME);
            }

            // Repeats the command's normalisation. Both steps are idempotent, so a path that is
            // already a full .docx path passes through unchanged.
            DocumentFilename = AddDotDocx(DocumentFilename);
            DocumentFilename = EnsureDirectorySpecified(DocumentFilename);

            try
            {
                // Copies with overwrite on, then clears read-only, embeds the plugin data and
                // disassociates the add-in, in that order, each acting on the copy.
                _fileService.Copy(_fullTemplateFilename, DocumentFilename, true);

                _fileService.TurnOffReadOnly(DocumentFilename);

                DocumentHelper.EmbedDataInDocument(DocumentFilename, _wordPluginDataService);

                DocumentHelper.DisassociateAddIn(_serverDocumentService, DocumentFilename);
            }
            catch (Exception e)
            {
                // A failing step removes the partly prepared copy. A failure to delete is ignored
                // so that the original error is the one reported.
                try
                {
                    _fileService.Delete(DocumentFilename);
                }
                catch { }

                if (View != null)
                {
                    // An exception whose Data contains a SuppressMessage key fails without a
                    // message box.
                    if (!e.Data.Contains("SuppressMessage"))
                    {
                        View.ShowMessage(e.Message, false);
                    }
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Appends .docx unless the name already ends with it in any case. Report becomes
        /// Report.docx, Report.DOCX stays as it is, and Report.doc becomes Report.doc.docx. Null or
        /// empty input is returned unchanged.
        /// </summary>
        private string AddDotDocx(string strFilename)
        {
            if (!string.IsNullOrEmpty(strFilename))
            {
                if (!strFilename.ToLower().EndsWith(".docx"))
                {
                    strFilename += ".docx";
                }
            }

            return strFilename;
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
