using Microsoft.Practices.Unity;
using VelreLor.MvvmInfrastructure.Commands;
using VelreLor.MvvmInfrastructure.ViewModels;
using JallaNor.WordDocumentAddin.Properties;
using JallaNor.WordDocumentAddinSupport.Business_Objects;
using JallaNor.WordDocumentAddinSupport.Interfaces;
using JallaNor.WordIntegration.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JallaNor.WordDocumentAddin.Windows.ViewModels
{
    /// <summary>Provides the ActionsPaneUserControlViewModel Class.</summary>
    public class ActionsPaneUserControlViewModel : ViewModelBase, IDisposable
    {
        #region Fields

        private ObservableCollection<Field> _listFields;
        private RelayCommand _cmdSelectBreadcrumbCommand;
        private RelayCommand _cmdBrowseTableRelationshipsCommand;
        private RelayCommand _cmdInsertFieldCommand;
        private RelayCommand _cmdInsertTableCommand;
        private Field _fldSelectedField;
        private ObservableCollection<Breadcrumb> _listBreadcrumbs;
        private string _accessFromBrowseHelpTopic = Resources.AccessFromBrowse_HelpTopic;
        private string _accessFromInsertTableButtonHelpTopic = Resources.AccessFromInsertTableButton_HelpTopic;
        private string _accessFromBrowseOKButtonText = Resources.AccessFromBrowse_OKButtonText;
        private string _accessFromInsertTableOKButtonText = Resources.AccessFromInsertTableButton_OKButtonText;

        #endregion Fields

        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="ActionsPaneUserControlViewModel"/> class.</summary>
        /// <param name="container">The unity container that this class should use for resolving registered services.</param>
        /// <exception cref="ArgumentNullException">
        /// container is null.
        /// IWordPluginDataService is not registered in container.
        /// IWordIntegrationPaths is not registered in container.
        /// IServerDocumentService is not registered in container.
        /// </exception>
        public ActionsPaneUserControlViewModel(UnityContainer container)
        {
            // Both views are built around the services resolved here, so a missing registration
            // fails construction rather than failing later in a command.
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            // hang onto the unity container that was used to resolve this class
            Container = container;

            if (!container.IsRegistered<IWordPluginDataService>())
            {
                // An unregistered service is reported as ArgumentNullException with the interface
                // name as the parameter name, as the constructor's documentation lists.
                throw new ArgumentNullException("IWordPluginDataService");
            }
            else
            {
                WordPluginDataService = container.Resolve<IWordPluginDataService>();
            }

            if (!container.IsRegistered<IWordIntegrationPaths>())
            {
                throw new ArgumentNullException("IWordIntegrationPaths");
            }
            else
            {
                WordIntegrationPaths = container.Resolve<IWordIntegrationPaths>();
            }

            if (!container.IsRegistered<IServerDocumentService>())
            {
                throw new ArgumentNullException("IServerDocumentService");
            }
            else
            {
                ServerDocumentService = container.Resolve<IServerDocumentService>();
            }

            // If the current entity's data path cannot be built, Breadcrumbs stays null and
            // IsAddinEnabled is false. Every command's CanExecute then returns false, so nothing
            // reads the null trail.
            try
            {
                IsAddinEnabled = true;

                // set the initial breadcrumb to be the name of the current Entity
                List<Breadcrumb> listBreadcrumb = new List<Breadcrumb> { new Breadcrumb(WordPluginDataService.CreateDataPathToCurrentEntity()) };
                // Assigning through the property also loads Fields for the entity's path, because
                // the Breadcrumbs setter calls SetFieldNames.
                Breadcrumbs = new ObservableCollection<Breadcrumb>(listBreadcrumb);
            }
            catch
            {
                IsAddinEnabled = false;
            }
        }

        #endregion Constructors

        #region Presentation Properties

        /// <summary>Gets or sets a value indicating whether the addin is enabled for the selected entity or not.</summary>
        private bool IsAddinEnabled { get; set; }

        /// <summary>Gets or sets the view.</summary>
        public IActionsPaneUserControlViewModelView View { get; set; }

        #endregion Presentation Properties

        #region Properties

        /// <summary>Gets or sets the container.</summary>
        private UnityContainer Container { get; set; }

        /// <summary>Gets or sets WordPluginDataService.</summary>
        public IWordPluginDataService WordPluginDataService { get; set; }

        /// <summary>Gets or sets the word integration paths service.</summary>
        private IWordIntegrationPaths WordIntegrationPaths { get; set; }

        /// <summary>Gets or sets the server document service.</summary>
        private IServerDocumentService ServerDocumentService { get; set; }

        /// <summary>Gets a ObservableCollection of Field.</summary>
        public ObservableCollection<Field> Fields
        {
            get
            {
                return _listFields;
            }

            set
            {
                if (value != _listFields)
                {
                    _listFields = value;
                    RaisePropertyChanged("Fields");
                }
            }
        }

        /// <summary>Gets SelectBreadcrumbCommand.</summary>
        public RelayCommand SelectBreadcrumbCommand
        {
            get
            {
                return _cmdSelectBreadcrumbCommand ??
                  (_cmdSelectBreadcrumbCommand = new RelayCommand(parameter =>
                    {
                        Breadcrumb breadcrumb = (Breadcrumb)parameter;
                        SelectBreadcrumb(breadcrumb);
                    },
                    parameter =>
                    {
                        return IsAddinEnabled;
                    }));
            }
        }

        /// <summary>Gets the command that lets the user browse to a related table.</summary>
        public RelayCommand BrowseTableRelationshipsCommand
        {
            get
            {
                return _cmdBrowseTableRelationshipsCommand ??
                  (_cmdBrowseTableRelationshipsCommand = new RelayCommand(
                    o =>
                    {
                        if (View != null)
                        {
                            // select a table
                            string strSelectedDataPath = "";
                            bool bIsRootSelected = false;
                            bool bIsCancelled = false;
                            if (View.ShowSelectTableWindow(Container, CurrentDataPath, false, _accessFromBrowseHelpTopic, _accessFromBrowseOKButtonText, out strSelectedDataPath, out bIsRootSelected, out bIsCancelled))
                            {
                                // When the window reports root selected or cancelled, the trail is
                                // replaced by a single crumb for the returned path; otherwise the
                                // crumb is appended. For example, [A, B] plus C gives [A, B, C],
                                // but root gives [C].
                                List<Breadcrumb> listBreadcrumb = (bIsRootSelected || bIsCancelled) ? new List<Breadcrumb>() : new List<Breadcrumb>(Breadcrumbs);
                                listBreadcrumb.Add(new Breadcrumb(strSelectedDataPath));
                                // A new collection is always assigned because the Breadcrumbs
                                // setter only reloads Fields when the reference changes; editing
                                // the existing collection would leave Fields stale.
                                Breadcrumbs = new ObservableCollection<Breadcrumb>(listBreadcrumb);
                            }
                        }
                    },
                    o =>
                    {
                        return IsAddinEnabled;
                    }));
            }
        }

        /// <summary>Gets InsertFieldCommand.</summary>
        public RelayCommand InsertFieldCommand
        {
            get
            {
                return _cmdInsertFieldCommand ??
                    (_cmdInsertFieldCommand = new RelayCommand(
                    o =>
                    {
                        // CanExecute requires a selected field because CreateTagForRichTextBox and
                        // CreateTextForRichTextBox both dereference SelectedField.
                        InsertSimpleField(CurrentDataPath);
                    },
                    o =>
                    {
                        return IsAddinEnabled && IsFieldSelected;
                    }));
            }
        }

        /// <summary>Gets InsertTableCommand.</summary>
        public RelayCommand InsertTableCommand
        {
            get
            {
                return _cmdInsertTableCommand ??
                    (_cmdInsertTableCommand = new RelayCommand(
                    o =>
                    {
                        if (View != null)
                        {
                            // select a table
                            string strSelectedDataPath = "";
                            bool bIsRootSelected = false;
                            bool bIsCancelled = false;
                            // The table is chosen first and its columns second; declining either
                            // window inserts nothing.
                            if (View.ShowSelectTableWindow(Container, CurrentDataPath, true, _accessFromInsertTableButtonHelpTopic, _accessFromInsertTableOKButtonText, out strSelectedDataPath, out bIsRootSelected, out bIsCancelled))
                            {
                                // select the table fields
                                string strSelectedDataPathFields = "";
                                if (View.ShowSelectTableFieldsWindow(Container, strSelectedDataPath, out strSelectedDataPathFields))
                                {
                                    // The path from the fields window already carries the chosen
                                    // columns and the heading flag; InsertTable only adds the
                                    // table-data sign.
                                    InsertTable(strSelectedDataPathFields);
                                }
                            }
                        }
                    },
                    o =>
                    {
                        return IsAddinEnabled && EntityHasTablesToInsert;
                    }));
            }
        }

        /// <summary>Inserts the selected field into the document at the current selection.</summary>
        private void InsertSimpleField(string strDataPath)
        {
            // insert a new richtextbox into the document at the cursor with data bindings

            // insert the rich text box
            Globals.ThisDocument.AddRichTextBoxAtSelection(CreateTagForRichTextBox(strDataPath), CreateTextForRichTextBox());
        }

        private void InsertTable(string strDataPath)
        {
            // set the table data sign
            string strTableDataPath = WordPluginDataService.SetIsTableData(true, strDataPath);

            // insert the table
            Globals.ThisDocument.AddTableAtSelection(strTableDataPath);
        }

        private string CreateTagForRichTextBox(string strDataPath)
        {
            // The table-data sign is cleared before the field name is appended, so a single field
            // is never tagged as table data.
            string rv = WordPluginDataService.SetIsTableData(false, strDataPath);
            rv = WordPluginDataService.AddSelectedDataFieldName(SelectedField.Name, SelectedField.IsCustomField, rv);
            return rv;
        }

        private string CreateTextForRichTextBox()
        {
            // For a FullDescription of "Contact Name" the placeholder text is "{Contact Name}".
            return "{" + SelectedField.FullDescription + "}";
        }

        /// <summary>Gets a value indicating whether a field has been selected.</summary>
        private bool IsFieldSelected
        {
            get
            {
                return (SelectedField != null);
            }
        }

        /// <summary>
        /// Requires Fields to be non-null. Fields are matched by reference, so at most one field is
        /// flagged, and none if the selection is not in the current list.
        /// </summary>
        private void UpdateIsSelectedFieldStates()
        {
            foreach (Field field in Fields)
            {
                if (field == _fldSelectedField)
                {
                    field.IsSelected = true;
                }
                else
                {
                    field.IsSelected = false;
                }
            }
        }

        /// <summary>Gets or sets the selected field.</summary>
        public Field SelectedField
        {
            get
            {
                return _fldSelectedField;
            }

            set
            {
                if (value != _fldSelectedField)
                {
                    _fldSelectedField = value;
                    // The IsSelected flags are updated before PropertyChanged, so bindings that
                    // react to the change already see the new flags.
                    UpdateIsSelectedFieldStates();
                    RaisePropertyChanged("SelectedField");

                    // Without this, the Insert Field button would keep its old enabled state after
                    // the selection changes.
                    InsertFieldCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>Gets the flag indicating whether or not any of the relationships for the selected entity have child relationships.</summary>
        private bool EntityHasTablesToInsert
        {
            get
            {
                // This calls the service on every CanExecute query rather than caching, so the
                // answer follows the current breadcrumb.
                return WordPluginDataService.DoesTableHaveChildRelationships(true, true, CurrentDataPath);
            }
        }

        /// <summary>Gets or sets _listBreadcrumbs.</summary>
        public ObservableCollection<Breadcrumb> Breadcrumbs
        {
            get
            {
                return _listBreadcrumbs;
            }

            set
            {
                if (value != _listBreadcrumbs)
                {
                    _listBreadcrumbs = value;
                    RaisePropertyChanged("Breadcrumbs");
                    // Field loading is tied to the setter, so any path change must go through a
                    // new collection assignment.
                    SetFieldNames();
                }
            }
        }

        /// <summary>Gets the current data path.</summary>
        public string CurrentDataPath
        {
            get
            {
                // Null only when the constructor failed. Otherwise the trail always has at least
                // one crumb, so the last index is valid.
                if (Breadcrumbs == null)
                {
                    return null;
                }
                return Breadcrumbs[Breadcrumbs.Count - 1].DataPath;
            }
        }

        /// <summary>Provides the XPath string used by the ui name list when sorting names.</summary>
        private static string GetToLowerXPathFragment(string strArgument)
        {
            // For "@Name" this yields "translate(@Name, 'ABC…Z', 'abc…z')". Only the 26 ASCII
            // capitals are lowered; other letters keep their case.
            return string.Format("translate({0}, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz')", strArgument);
        }

        /// <summary>Loads the fields of the current data path into Fields.</summary>
        private void SetFieldNames()
        {
            ObservableCollection<Field> listFields = new ObservableCollection<Field>();

            // Any failure while reading fields leaves an empty list, so a bad path shows no fields
            // instead of breaking the Breadcrumbs setter.
            try
            {
                IEnumerable<Field> listSelectedFields = JallaNor.WordDocumentAddinSupport.Business_Objects.Fields.GetFields(WordPluginDataService.GetFields(CurrentDataPath));
                foreach (Field field in listSelectedFields)
                {
                    listFields.Add(field);
                }
            }
            catch
            {
                // currently do nothing
            }

            // Fields is assigned once, after the list is fully built, so the UI gets a single
            // change notification.
            Fields = listFields;
        }

        #endregion Properties

        #region Select Breadcrumb

        /// <summary>Loads the data for breadcrumb.</summary>
        /// <param name="breadcrumb">The breadcrumb.</param>
        private void SelectBreadcrumb(Breadcrumb breadcrumb)
        {
            List<Breadcrumb> listBreadcrumb = new List<Breadcrumb>(Breadcrumbs);
            // IndexOf compares by reference because Breadcrumb does not override Equals, so the
            // parameter must be an instance taken from Breadcrumbs.
            int iIndexOfBreadcrumb = listBreadcrumb.IndexOf(breadcrumb);
            if ((iIndexOfBreadcrumb != -1) && (iIndexOfBreadcrumb < (listBreadcrumb.Count - 1)))
            {
                // Everything after the clicked crumb is dropped. For [A, B, C, D], clicking B
                // (index 1) removes 4 − 1 − 1 = 2 items from index 2, leaving [A, B].
                listBreadcrumb.RemoveRange(iIndexOfBreadcrumb + 1, listBreadcrumb.Count - iIndexOfBreadcrumb - 1);
            }
            // This is reassigned even when nothing was removed, which reloads Fields for the
            // clicked (last) crumb.
            Breadcrumbs = new ObservableCollection<Breadcrumb>(listBreadcrumb);
        }

        #endregion Select Breadcrumb

        #region Dispose

        /// <summary>Release all of resources used by this object.</summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Invoked when this object is being removed from the application
        /// and will be subject to garbage collection.
        /// </summary>
        /// <param name="bDisposing">True if this object is being disposed.</param>
        protected virtual void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
                if (Container != null)
                {
                    // The container passed to the constructor is disposed with this view model, so
                    // it must not be used after Dispose.
                    Container.Dispose();
                }
            }
        }

        #endregion Dispose

        #region Business Objects

        /// <summary>Wrapper class for an breadcrumb string.</summary>
        public class Breadcrumb
        {
            /// <summary>Creates an instance of the Breadcrumb class.</summary>
            /// <param name="strDataPath">The breadcrumb string.</param>
            public Breadcrumb(string strDataPath)
            {
                DataPath = strDataPath;
            }

            /// <summary>Gets or sets the breadcrumb string.</summary>
            public string DataPath { get; set; }
        }

        #endregion Business Objects
    }
}
