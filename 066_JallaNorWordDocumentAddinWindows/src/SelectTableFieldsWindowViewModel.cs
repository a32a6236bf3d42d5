/*
 * Backs a dialog in which the user picks the fields of one table and their order for a table to be
 * inserted. The constructor resolves the plugin data service, stores the table data path (which
 * fills the description) and loads that table's fields into SourceTableFields. The commands copy
 * fields into SelectedTableFields, remove them or reorder them, and raise SelectItemEvent so the
 * view can select and scroll to the right row. On OK, each chosen field name is added to the table
 * path in list order and the column heading flag is applied. The result is left in
 * SelectedTableDataPath before the view closes with true, and the view must keep the selected item
 * and index properties in step with its lists because the commands read them.
 */
using Microsoft.Practices.Unity;
using VelreLor.MvvmInfrastructure.Commands;
using VelreLor.MvvmInfrastructure.ViewModels;
using JallaNor.WordDocumentAddin.Properties;
using JallaNor.WordDocumentAddinSupport.Business_Objects;
using JallaNor.WordDocumentAddinSupport.Events;
using JallaNor.WordIntegration.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace JallaNor.WordDocumentAddin.Windows.ViewModels
{
    public class SelectTableFieldsWindowViewModel : ViewModelBase, IDisposable
    {
        #region Fields

        /// <summary>
        /// Held only so that Dispose can dispose it, so the container given to the constructor is
        /// disposed along with this view model.
        /// </summary>
        private UnityContainer _container;

        private string _helpTopic = "word/win_table_fields.htm";
        private string _strTableFieldsDescription = "";
        private string _strTableDataPath = "";

        private RelayCommand _helpCommand;
        private RelayCommand _AddFieldCommand;
        private RelayCommand _RemoveFieldCommand;
        private RelayCommand _MoveFieldUpCommand;
        private RelayCommand _MoveFieldDownCommand;
        private RelayCommand _okCommand;
        private RelayCommand _cancelCommand;

        private ObservableCollection<Field> _listSourceTableFields;
        private ObservableCollection<Field> _listSelectedTableFields;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Requires a non-null container, a registered IWordPluginDataService (otherwise an
        /// ArgumentNullException naming the service) and a non-empty table path (otherwise an
        /// ArgumentException). The service is resolved before TableDataPath is set because that
        /// setter calls UpdateTableFieldsDescription, which uses the service.
        /// </summary>
        public SelectTableFieldsWindowViewModel(UnityContainer container, string strTableDataPath)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            if (container.IsRegistered<IWordPluginDataService>())
            {
                WordPluginDataService = container.Resolve<IWordPluginDataService>();
            }
            else
            {
                throw new ArgumentNullException("IWordPluginDataService");
            }

            if (string.IsNullOrEmpty(strTableDataPath))
            {
                throw new ArgumentException("strTableDataPath");
            }

            // hang onto the unity container that was used to resolve this class
            _container = container;

            // Assigned through the property so that the description is built. The backing field
            // starts as "" and the path was checked to be non-empty, so the setter's change branch
            // always runs here.
            TableDataPath = strTableDataPath;

            // Created before any command can run, since OK's can-execute check reads Count and
            // would throw on null.
            SelectedTableFields = new ObservableCollection<Field>();

            // hardcode to true to show the column heading text by default
            ShowColumnHeadingText = true;

            // Runs after TableDataPath is set because the field list is fetched for that path.
            UpdateSourceTableFields();
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets or sets the view.</summary>
        public ISelectTableFieldsWindowViewModelView View { get; set; }

        public string HelpTopic
        {
            get
            {
                return _helpTopic;
            }
        }

        /// <summary>
        /// Stays null until OK runs, so it only holds a result after the view has closed with true.
        /// </summary>
        public string SelectedTableDataPath { get; set; }

        public string DisabledAddFieldButtonTooltipText
        {
            get
            {
                return Resources.DisabledAddFieldButtonTooltipText;
            }
        }

        public string DisabledRemoveFieldButtonTooltipText
        {
            get
            {
                return Resources.DisabledRemoveFieldButtonTooltipText;
            }
        }

        public string DisabledOKButtonTooltipText
        {
            get
            {
                return Resources.DisabledOKButtonTooltipText;
            }
        }

        public string TableFieldsDescription
        {
            get
            {
                return _strTableFieldsDescription;
            }

            set
            {
                if (value != _strTableFieldsDescription)
                {
                    _strTableFieldsDescription = value;
                    RaisePropertyChanged("TableFieldsDescription");
                }
            }
        }

        public ObservableCollection<Field> SourceTableFields
        {
            get
            {
                return _listSourceTableFields;
            }

            set
            {
                if (value != _listSourceTableFields)
                {
                    _listSourceTableFields = value;
                    RaisePropertyChanged("SourceTableFields");
                }
            }
        }

        /// <summary>
        /// Set by the view. AddFieldCommand adds this item, and its can-execute check is the only
        /// thing that tests it for null.
        /// </summary>
        public Field SelectedSourceTableField { get; set; }

        /// <summary>
        /// Set by the view and expected to match SelectedSourceTableField. It is used only to
        /// choose the next source row after an add.
        /// </summary>
        public int SelectedSourceTableFieldIndex { get; set; }

        public ObservableCollection<Field> SelectedTableFields
        {
            get
            {
                return _listSelectedTableFields;
            }

            set
            {
                if (value != _listSelectedTableFields)
                {
                    _listSelectedTableFields = value;
                    RaisePropertyChanged("SelectedTableFields");
                }
            }
        }

        /// <summary>
        /// Set by the view. Remove, move up and move down are enabled only while this is not null.
        /// </summary>
        public Field SelectedSelectedTableField { get; set; }

        /// <summary>
        /// Set by the view. The move commands index SelectedTableFields with this value directly,
        /// so it must match SelectedSelectedTableField.
        /// </summary>
        public int SelectedSelectedTableFieldIndex { get; set; }

        public bool ShowColumnHeadingText { get; set; }

        #endregion Properties

        #region Presentation Properties

        private IWordPluginDataService WordPluginDataService { get; set; }

        private bool IsSourceTableFieldSelected
        {
            get
            {
                return (SelectedSourceTableField != null);
            }
        }

        private bool IsSelectedTableFieldSelected
        {
            get
            {
                return (SelectedSelectedTableField != null);
            }
        }

        private bool IsMoveFieldUpCommandEnabled
        {
            get
            {
                if (SelectedSelectedTableField == null)
                {
                    return false;
                }

                // The first row cannot move up, so index 0 disables the command.
                return (SelectedSelectedTableFieldIndex != 0);
            }
        }

        private bool IsMoveFieldDownCommandEnabled
        {
            get
            {
                if (SelectedSelectedTableField == null)
                {
                    return false;
                }

                // The last row cannot move down. For example, with 3 selected fields, index 2
                // equals Count - 1 and the command is disabled.
                return (SelectedSelectedTableFieldIndex != (SelectedTableFields.Count - 1));
            }
        }

        private string TableDataPath
        {
            set
            {
                if (value != _strTableDataPath)
                {
                    _strTableDataPath = value;
                    RaisePropertyChanged("TableDataPath");
                    UpdateTableFieldsDescription();
                }
            }

            get
            {
                return _strTableDataPath;
            }
        }

        private string RelationshipsXML { get; set; }

        /// <summary>Defines an event that will be fired when there need to be a item selected in one of the lists.</summary>
        public event SelectItemEventHandler SelectItemEvent;

        /// <summary>
        /// Always enabled. It does nothing when no view is attached.
        /// </summary>
        public RelayCommand HelpCommand
        {
            get
            {
                return _helpCommand
                    ?? (_helpCommand = new RelayCommand(
                    obj =>
                    {
                        if (View != null)
                        {
                            View.ShowHelp(_helpTopic);
                        }
                    },
                    obj =>
                    {
                        return true;
                    }));
            }
        }

        public RelayCommand AddFieldCommand
        {
            get
            {
                return _AddFieldCommand
                    ?? (_AddFieldCommand = new RelayCommand(
                    obj =>
                    {
                        // Adds the same Field instance and leaves the source list unchanged, so
                        // one field can be added more than once.
                        SelectedTableFields.Add(SelectedSourceTableField);

                        // fire the event to set the selected source table field index (for the ui to scroll to the correct item)
                        if (SelectItemEvent != null)
                        {
                            // Moves the source selection to the next row without passing the end.
                            // With 5 source fields, index 1 gives 2, while index 4 gives Min(5, 4)
                            // = 4 and stays on the last row.
                            int iSourceTableFieldSelectedIndex = Math.Min(this.SelectedSourceTableFieldIndex + 1, this.SourceTableFields.Count - 1);
                            SelectItemEvent(this, new SelectItemEventHandlerArgs() { List = SelectItemEventHandlerArgs.ListType.Source, ItemIndex = iSourceTableFieldSelectedIndex });

                            // fire the event to set the selected table field index (for the ui to scroll to the correct item)
                            int iSelectedTableFieldSelectedIndex = this.SelectedTableFields.Count - 1;
                            SelectItemEvent(this, new SelectItemEventHandlerArgs() { List = SelectItemEventHandlerArgs.ListType.Destination, ItemIndex = iSelectedTableFieldSelectedIndex });
                        }
                    },
                    obj =>
                    {
                        return IsSourceTableFieldSelected;
                    }));
            }
        }

        public RelayCommand RemoveFieldCommand
        {
            get
            {
                return _RemoveFieldCommand
                    ?? (_RemoveFieldCommand = new RelayCommand(
                    obj =>
                    {
                        // Read before the removal so that the next selection can go to the same
                        // position. With 3 items, removing index 0 selects index 0 (the item that
                        // followed it). Removing index 2 leaves Count 2, so 2 is not below 2 and
                        // index 1 is selected. When the list becomes empty, no event is raised.
                        int iSelectedTableFieldSelectedIndex = SelectedSelectedTableFieldIndex;

                        SelectedTableFields.Remove(SelectedSelectedTableField);

                        // fire the event to set the selected table field index (for the ui to scroll to the correct item)
                        if (SelectItemEvent != null)
                        {
                            if (SelectedTableFields.Count != 0)
                            {
                                if (iSelectedTableFieldSelectedIndex < SelectedTableFields.Count)
                                {
                                    SelectItemEvent(this, new SelectItemEventHandlerArgs() { List = SelectItemEventHandlerArgs.ListType.Destination, ItemIndex = iSelectedTableFieldSelectedIndex });
                                }
                                else
                                {
                                    SelectItemEvent(this, new SelectItemEventHandlerArgs() { List = SelectItemEventHandlerArgs.ListType.Destination, ItemIndex = (SelectedTableFields.Count - 1) });
                                }
                            }
                        }
                    },
                    obj =>
                    {
                        return IsSelectedTableFieldSelected;
                    }));
            }
        }

        public RelayCommand MoveFieldUpCommand
        {
            get
            {
                return _MoveFieldUpCommand
                    ?? (_MoveFieldUpCommand = new RelayCommand(
                    obj =>
                    {
                        // Can-execute ensures the index is above 0 and a field is selected. With
                        // [a, b, c] and index 2, RemoveAt gives [a, b] and Insert at 1 gives [a,
                        // c, b]. The event then selects index 1, where the moved field now sits.
                        int iCurrentIndex = SelectedSelectedTableFieldIndex;
                        Field currentField = SelectedTableFields[iCurrentIndex];

                        SelectedTableFields.RemoveAt(iCurrentIndex);
                        SelectedTableFields.Insert(iCurrentIndex - 1, currentField);

                        // fire the event to set the selected table field index (for the ui to scroll to the correct item)
                        if (SelectItemEvent != null)
                        {
                            SelectItemEvent(this, new SelectItemEventHandlerArgs() { List = SelectItemEventHandlerArgs.ListType.Destination, ItemIndex = iCurrentIndex - 1 });
                        }
                    },
                    obj =>
                    {
                        return IsMoveFieldUpCommandEnabled;
                    }));
            }
        }

        public RelayCommand MoveFieldDownCommand
        {
            get
            {
                return _MoveFieldDownCommand
                    ?? (_MoveFieldDownCommand = new RelayCommand(
                    obj =>
                    {
                        // Can-execute ensures the index is not the last one. With [a, b, c] and
                        // index 0, RemoveAt gives [b, c] and Insert at 1 gives [b, a, c]. The
                        // event then selects index 1.
                        int iCurrentIndex = SelectedSelectedTableFieldIndex;
                        Field currentField = SelectedTableFields[iCurrentIndex];

                        SelectedTableFields.RemoveAt(iCurrentIndex);
                        SelectedTableFields.Insert(iCurrentIndex + 1, currentField);

                        // fire the event to set the selected table field index (for the ui to scroll to the correct item)
                        if (SelectItemEvent != null)
                        {
                            SelectItemEvent(this, new SelectItemEventHandlerArgs() { List = SelectItemEventHandlerArgs.ListType.Destination, ItemIndex = iCurrentIndex + 1 });
                        }
                    },
                    obj =>
                    {
                        return IsMoveFieldDownCommandEnabled;
                    }));
            }
        }

        public RelayCommand OKCommand
        {
            get
            {
                return _okCommand
                    ?? (_okCommand = new RelayCommand(
                    obj =>
                    {
                        if (View != null)
                        {
                            // The order matters. AddSelectedFieldsToDataPath overwrites
                            // SelectedTableDataPath, and the heading flag is then applied to that
                            // result, so calling them the other way round would lose the flag.
                            // Nothing happens when no view is attached.
                            AddSelectedFieldsToDataPath();
                            SelectedTableDataPath = WordPluginDataService.SetShowColumnHeadingText(ShowColumnHeadingText, SelectedTableDataPath);

                            // close the view with a clear result
                            View.CloseView(true);
                        }
                    },
                    obj =>
                    {
                        // only allowed once at least one field has been selected
                        return (SelectedTableFields.Count != 0);
                    }));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand
                    ?? (_cancelCommand = new RelayCommand(
                    obj =>
                    {
                        // Leaves SelectedTableDataPath unchanged and closes with false, so the
                        // caller can tell the dialog was dismissed.
                        if (View != null)
                        {
                            // close the view without a clear result
                            View.CloseView(false);
                        }
                    },
                    obj =>
                    {
                        return true;
                    }));
            }
        }

        #endregion Presentation Properties

        #region Private Methods

        /// <summary>
        /// Asks the service for the table's description and places it in the FieldsForTableFormat
        /// resource. This runs each time TableDataPath changes.
        /// </summary>
        private void UpdateTableFieldsDescription()
        {
            string tableDescription = WordPluginDataService.GetTableDescription(TableDataPath);
            TableFieldsDescription = string.Format(Resources.FieldsForTableFormat, tableDescription);
        }

        /// <summary>
        /// Builds a new collection and assigns it, so the SourceTableFields setter raises a change
        /// notification whenever the instance differs. Any exception from the service or from
        /// parsing is swallowed, which leaves the list empty instead of failing the constructor.
        /// </summary>
        private void UpdateSourceTableFields()
        {
            ObservableCollection<Field> listFields = new ObservableCollection<Field>();
            try
            {
                IEnumerable<Field> listSelectedFields = Fields.GetFields(WordPluginDataService.GetFields(TableDataPath));
                foreach (Field field in listSelectedFields)
                {
                    listFields.Add(field);
                }
            }
            catch
            {
                // currently do nothing
            }

            SourceTableFields = listFields;
        }

        /// <summary>
        /// Folds the chosen fields into the path one by one, and each call takes the previous
        /// result. The order of SelectedTableFields, as arranged by the move commands, therefore
        /// sets the order in which the field names are added. For example, [a, b] adds a to the
        /// table path first and then b.
        /// </summary>
        private void AddSelectedFieldsToDataPath()
        {
            string strDataPath = TableDataPath;
            foreach (Field field in SelectedTableFields)
            {
                strDataPath = WordPluginDataService.AddSelectedDataFieldName(field.Name, field.IsCustomField, strDataPath);
            }

            SelectedTableDataPath = strDataPath;
        }

        #endregion Private Methods

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed cleanup happens only when called from Dispose with true. A call with false
        /// releases nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_container != null)
                {
                    _container.Dispose();
                }
            }
        }

        #endregion IDisposable Members
    }
}
