/*
 * Provides the dialog for naming a new Word document, acting as the view that
 * NewDocumentWindowViewModel calls back into. When the view model asks for a file name, a lazily
 * created Windows Forms save dialog is configured and shown. Its FileOk event pushes the chosen
 * path into the view model, while the dialog's result fills or clears the filename text box.
 * Messages, yes/no prompts and help are shown on the view model's behalf.
 */
using JallaNor.WordDocumentAddinSupport.Windows.ViewModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace JallaNor.WordDocumentAddinSupport.Windows
{
    /// <summary>
    /// Interaction logic for NewDocumentWindow.xaml
    /// </summary>
    public partial class NewDocumentWindow : Window, INewDocumentWindowViewModelView
    {
        /// <summary>
        /// Created on first use by the SaveFileDialog property and then kept for later browses.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog _saveFileDialog;

        #region Private methods/functionality

        private NewDocumentWindowViewModel ViewModel { get { return DataContext as NewDocumentWindowViewModel; } }

        #endregion

        public NewDocumentWindow(NewDocumentWindowViewModel vm)
        {
            //Initialize the data context  
            DataContext = vm;
            // Registering itself as the view lets the view model call the browse, message and
            // close methods; a null view model skips that and leaves DataContext null.
            if(vm != null)
            {
                vm.View = this;
            }           

            InitializeComponent();
        }



        #region IDialogService implementation

        public void ShowMessage(string message, bool error)
        {
            if (error)
            {
                MessageBox.Show(message, "Word Document", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                MessageBox.Show(message, "Word Document", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        public bool ShowPromptMessage(string message, string caption, MessageBoxImage icon)
        {
            // Unlike the other windows' prompts, the caller picks the icon; only a Yes answer
            // returns true.
            return MessageBox.Show(this, message, caption, MessageBoxButton.YesNo, icon) ==
                   MessageBoxResult.Yes;

        }


        #endregion

        #region IViewModelView implementation

        public void CloseView()
        {
            this.Close();
        }

        #endregion

        public void ShowBrowseFilenameDialog(string dataFolder)
        {
            BrowseFolderLocation(dataFolder);
        }

        #region Private functionality

        System.Windows.Forms.SaveFileDialog SaveFileDialog
        {
            get
            {
                if (null == _saveFileDialog)
                {
                    _saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                }

                return _saveFileDialog;
            }
        }

        void BrowseFolderLocation(string dataFolder)
        {
            // With AddExtension on, a typed name such as report comes back as report.docx.
            SaveFileDialog.DefaultExt = DEFAULT_EXT_WORD;
            SaveFileDialog.Title = DIALOG_TITLE;
            SaveFileDialog.AddExtension = true;
            // CheckPathExists makes the dialog refuse a name in a folder that does not exist.
            SaveFileDialog.CheckPathExists = true;
            // The view model learns the name through this handler, which runs when the user
            // confirms, before ShowDialog returns.
            SaveFileDialog.FileOk += fileDialog_FileOk;

            SaveFileDialog.InitialDirectory = dataFolder;
            SaveFileDialog.Filter = SAVE_FILE_FILTER;

            System.Windows.Forms.DialogResult result = SaveFileDialog.ShowDialog();

            switch (result)
            {
                case System.Windows.Forms.DialogResult.OK:
                    string path = SaveFileDialog.FileName;
                    tbDocumentFileName.Text = path;
                    tbDocumentFileName.ToolTip = path;
                    break;
                case System.Windows.Forms.DialogResult.Cancel:
                default:
                    // Cancelling, or any result other than OK, clears both the text and the
                    // tooltip, so an earlier choice is dropped.
                    tbDocumentFileName.Text = null;
                    tbDocumentFileName.ToolTip = null;
                    break;
            }
        }

        void fileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Read straight from the field, which the SaveFileDialog property has already created
            // by the time the dialog can raise FileOk.
            ViewModel.FileSelectedFromDialog = _saveFileDialog.FileName;
        }


        private const string DEFAULT_EXT_WORD = "docx";
        private const string DIALOG_TITLE = "Select Name for New Document";
        /// <summary>
        /// Filter strings pair a description with a pattern, separated by a bar.
        /// </summary>
        private const string SAVE_FILE_FILTER = "Word Document (*.docx)|*.docx";

        #endregion

        public void ShowHelp(string helpTopic)
        {
            Help.WindowsHelp whelp = new Help.WindowsHelp();
            whelp.ShowHelp(TEMPLATE_HELP_FILE, helpTopic);
        }

        private const string TEMPLATE_HELP_FILE = "core.chm";
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "sender"),
         SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "e")]
        void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            tbDocumentFileName.Focus(); //Set focus to the filename textbox
        }
    }
}
