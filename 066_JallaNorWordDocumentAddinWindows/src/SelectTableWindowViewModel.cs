using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Microsoft.Practices.Unity;
using VelreLor.MvvmInfrastructure.Commands;
using VelreLor.MvvmInfrastructure.ViewModels;
using JallaNor.WordDocumentAddinSupport.Extensions;
using JallaNor.WordIntegration.Interfaces;

namespace JallaNor.WordDocumentAddin.Windows.ViewModels
{
    /// <summary>
    /// Dialog model that lists the relationships reachable from one table and, on OK, turns the
    /// chosen one into a data path for the caller to read from SelectedTableDataPath.
    /// </summary>
    public class SelectTableWindowViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// One selectable row. Index is the position of the source Relationship element in
        /// RelationshipsXML, not the position in TableRelationships.
        /// </summary>
        public class TableRelationship
        {
            public TableRelationship()
            {
                FieldMappings = new ObservableCollection<FieldMapping>();
            }
            public int Index { get; set; }
            public Boolean IsLogicalRelationship { get; set; }
            public Boolean IsDefaultRelationship { get; set; }
            public String Description { get; set; }
            public ObservableCollection<FieldMapping> FieldMappings { get; set; }
        }
        /// <summary>
        /// One source-to-destination field pair of a relationship. Only the first pair of a
        /// relationship carries the destination table name.
        /// </summary>
        public class FieldMapping
        {
            public FieldMapping()
            {
            }
            public String TableName { get; set; }
            public String FromFieldName { get; set; }
            public String ToFieldName { get; set; }
        }

        #region Private Data

        /// <summary>
        /// Reference to an IOC container.
        /// </summary>
        private IUnityContainer _container = null;

        /// <summary>
        /// string indicating the help topic to show when OnHelp executes
        /// </summary>
        private string _helpTopic = String.Empty;

        /// <summary>
        /// The command that handles help logic
        /// </summary>
        private RelayCommand _helpCommand;

        /// <summary>
        ///  string indicating the text to show on the Ok button.
        /// </summary>
        private string _okButtonText = String.Empty;

        /// <summary>
        /// The command that handles OK logic
        /// </summary>
        private RelayCommand _okCommand;
        
        /// <summary>
        /// The command that handles cancel logic
        /// </summary>
        private RelayCommand _cancelCommand;

        /// <summary>
        /// A collection of TableRelationships
        /// </summary>
        private ObservableCollection<TableRelationship> _listTableRelationships;

        /// <summary>
        /// A string containing the description of the TableRelationship collection.
        /// </summary>
        private string _strTableRelationshipsDescription = "";

        /// <summary>
        /// A string containing the data path for which to build a list of relationships.
        /// </summary>
        private string _strTableDataPath = "";

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="container">A reference to the IOC container.</param>
        /// <param name="strTableDataPath">The data path on which to build the list of relationships.</param>
        /// <param name="bIncludeOneToManyRelationships">True to include one-to-one and one-to-many relationships; otherwise, only one-to-one relationships.</param>
        public SelectTableWindowViewModel(
             UnityContainer container, 
            string strTableDataPath,
            bool bIncludeOneToManyRelationships )
        {
            // Validate the parameters
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            // The service has to be resolved before TableDataPath is assigned, because that setter
            // immediately asks the service for the table description.
            if (container.IsRegistered<IWordPluginDataService>())
            {
                WordPluginDataService = container.Resolve<IWordPluginDataService>();
            }
            else
            {
                // Construction fails unless IWordPluginDataService is registered in the container.
                throw new ArgumentNullException("IWordPluginDataService");
            }
            // Because empty paths are rejected here, the assignment below always differs from the
            // initial "" and so always builds the description.
            if (String.IsNullOrEmpty(strTableDataPath))
            {
                throw new ArgumentException("strTableDataPath");
            }

            // Save the parameters
            _container = container;
            TableDataPath = strTableDataPath;
            // Must be set before UpdateTableRelationships, which uses it to filter out
            // relationships that are not one-to-one.
            IncludeOneToManyRelationships = bIncludeOneToManyRelationships;

            // Build the data objects
            UpdateTableRelationships();
        }

        /// <summary>
        /// Default private Constructor...don't allow use of this constructor since
        /// we need injection of the container and table list
        /// </summary>
        private SelectTableWindowViewModel()
        {
        }
        #endregion // Construction/Destruction

        #region Public Properties

        /// <summary>
        /// Reference to the View for this ViewModel
        /// </summary>
        public ISelectTableWindowViewModelView View { get; set; }

        /// <summary>
        /// string indicating the help topic to show when OnHelp executes
        /// </summary>
        public string HelpTopic { get { return _helpTopic; } set { _helpTopic = value; } }
        /// <summary>
        /// string indicating the text to show on the Ok button.
        /// </summary>
        public string OKButtonText { get { return _okButtonText; } set { _okButtonText = value; } }

        /// <summary>
        /// The current selected TableRelationship from the TableRelationships collection.
        /// </summary>
        public TableRelationship SelectedTableRelationship { get; set; }

        /// <summary>
        /// The data path that is created from the SelectedTableRelationship chosen by the user.
        /// </summary>
        public string SelectedTableDataPath { get; set; }

        /// <summary>
        /// The tool tip that is displayed when the user hovers over the disabled OK button.
        /// </summary>
        public String DisabledOKTooltip
        {
            get
            {
                // Shown while OK is disabled, which is whenever no relationship is selected.
                return Properties.Resources.DISABLED_UNTIL_SELECTED_TABLE;
            }
        }

        /// <summary>
        /// The description of the tables for the entities shown.
        /// </summary>
        public String TableRelationshipsDescription
        {
            get
            {
                return _strTableRelationshipsDescription;
            }
            set
            {
                if (value != _strTableRelationshipsDescription)
                {
                    _strTableRelationshipsDescription = value;
                    // Notifies only on an actual change, so assigning the same text again does not
                    // refresh the view.
                    RaisePropertyChanged("TableRelationshipsDescription");
                }
            }
        }

        /// <summary>
        /// A list of TableRelationships.
        /// </summary>
        public ObservableCollection<TableRelationship> TableRelationships
        {
            get
            {
                return _listTableRelationships;
            }
            set
            {
                if (_listTableRelationships != value)
                {
                    // Compared by reference. UpdateTableRelationships always assigns a new
                    // collection, so every rebuild notifies the view.
                    _listTableRelationships = value;
                    RaisePropertyChanged("TableRelationships");
                }
            }
        }

        #endregion // Public Properties

        #region Private Properties
        /// <summary>
        /// A reference to the Word Plugin Data Service.
        /// </summary>
        private IWordPluginDataService WordPluginDataService { get; set; }

        /// <summary>
        /// True if a TableRelationship has been selected.
        /// </summary>
        private bool IsTableRelationshipSelected
        {
            get
            {
                return (SelectedTableRelationship != null);
            }
        }

        /// <summary>
        /// The data path for the table on which the relationships will be found.
        /// </summary>
        private string TableDataPath
        {
            get
            {
                return _strTableDataPath;
            }
            set
            {
                if (value != _strTableDataPath)
                {
                    _strTableDataPath = value;
                    RaisePropertyChanged("TableDataPath");
                    // Runs only when the path actually changes, so the description stays in step
                    // with the current path.
                    UpdateTableRelationshipsDescription();
                }
            }
        }

        /// <summary>
        /// True to include one-to-many relationships and logical relationships in this list.
        /// </summary>
        private Boolean IncludeOneToManyRelationships { get; set; }

        /// <summary>
        /// A string containing the XML of the table relationships.
        /// </summary>
        private String RelationshipsXML { get; set; }

        #endregion // Private Properties

        #region Commands

        /// <summary>
        /// Handles the User hitting Help
        /// </summary>
        public RelayCommand HelpCommand
        {
            get
            {
                // Created on first access and cached, so every binding shares one command
                // instance.
                return _helpCommand ??
                       (_helpCommand =
                        new RelayCommand(
                            // Execute
                            obj =>
                            {
                                if (View != null)
                                {
                                    // Without a View the command does nothing.
                                    View.ShowHelp(_helpTopic);
                                }
                            },
                            // CanExecute
                            obj => true
                            ));
            }
        }

        /// <summary>
        /// Handles the OK clicked action.
        /// </summary>
        public RelayCommand OKCommand
        {
            get
            {
                return _okCommand ??
                       (_okCommand =
                        new RelayCommand(
                            // Execute
                            obj =>
                            {
                                if (View != null)
                                {
                                    // Execute dereferences the selection without a null check. It
                                    // relies on CanExecute (IsTableRelationshipSelected) keeping
                                    // OK disabled until a row is chosen. Logical is checked before
                                    // default, so a row flagged as both is treated as logical.
                                    if (SelectedTableRelationship.IsLogicalRelationship)
                                    {
                                        // we go here only if there was one logical relationship found for the current entity
                                        //   which means there will only be one table returned by that logical relationship
                                        // So create the data path to the table
                                        // get the dataPath
                                        SelectedTableDataPath = WordPluginDataService.CreateDataPathToLogicalTable(RelationshipsXML, SelectedTableRelationship.Index);
                                    }
                                    else if (SelectedTableRelationship.IsDefaultRelationship)
                                    {
                                        // A default relationship points back to the current
                                        // entity, so no relationship index or XML is needed.
                                        SelectedTableDataPath = WordPluginDataService.CreateDataPathToCurrentEntity();
                                    }
                                    else
                                    {
                                        // Use the DataService to determine the field segments for the relationship. We'll hand two
                                        // objects to the dataservice:
                                        //      - the relationships from the current dataPath
                                        //      - the index of the chosen relationship definition
                                        // The dataservice will use the relationships to tell us the relative field segments of the
                                        // foreign key fields that we need to create a dataPath to this related entity
                                        SelectedTableDataPath = WordPluginDataService.AddRelativePathSegment(
                                            RelationshipsXML, SelectedTableRelationship.Index, TableDataPath);
                                    }

                                    // Closed with true only after SelectedTableDataPath is set, so
                                    // the caller can read the result as soon as the dialog
                                    // returns. With no View nothing is computed.
                                    View.CloseView(true);
                                }
                            },
                            // CanExecute
                            obj => IsTableRelationshipSelected
                            ));
            }
        }

        /// <summary>
        /// Handles the cancel click action.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ??
                       (_cancelCommand =
                        new RelayCommand(
                            // Execute
                            obj =>
                            {
                                if (View != null)
                                {
                                    // False tells the caller that no path was chosen.
                                    // SelectedTableDataPath is left untouched.
                                    View.CloseView(false);
                                }
                            },
                            // CanExecute
                            obj => true
                            ));
            }
        }
        #endregion // Commands

        #region Private Methods
        /// <summary>
        /// Updates the description of the tableRelationships.
        /// </summary>
        private void UpdateTableRelationshipsDescription()
        {
            // Set the description
            String strTableDescription = WordPluginDataService.GetTableDescription(TableDataPath);
            // Set the description of the tables
            TableRelationshipsDescription = String.Format(Properties.Resources.TABLES_FOR_ENTITIES, strTableDescription);
        }

        /// <summary>
        /// Updates the TableRelationships collection.
        /// </summary>
        private void UpdateTableRelationships()
        {
            // Create a list
            List<TableRelationship> listTableRelationships = new List<TableRelationship>();

            // Any exception here is swallowed, for example a missing attribute or malformed XML.
            // Rows added before the failure are still published below, so the list may be partial
            // or empty but is never null.
            try
            {
                // get the current relationships xml string
                RelationshipsXML = WordPluginDataService.GetRelationships(TableDataPath, true);

                // Parse this XML text
                XDocument xDoc = XDocument.Parse(RelationshipsXML);
                // Get the relationship elements
                IEnumerable<XElement> listRelationships = xDoc.XPathSelectElements("/Relationships/Relationship");
                if (listRelationships != null)
                {
                    // Iterate over the relationship elements
                    int nIndex = 0;
                    foreach (XElement xRelationship in listRelationships)
                    {
                        // if we are to include one-to-manys and logicals, or if it's true it's a one-to-one,
                        // then we need to add it to the list; otherwise we are building our list of
                        // first-time entity tables, so we only need one-to-one relationships
                        if (IncludeOneToManyRelationships || xRelationship.GetAttributeBooleanValue("IsOneToOneRelationship"))
                        {
                            TableRelationship tableRelationship = new TableRelationship();
                            // nIndex is incremented for every Relationship element, including
                            // those filtered out. For example, if element 1 of elements 0, 1 and 2
                            // is not one-to-one, the rows get Index 0 and 2. This keeps each Index
                            // pointing at the right element in RelationshipsXML.
                            tableRelationship.Index = nIndex;
                            tableRelationship.IsLogicalRelationship = xRelationship.GetAttributeBooleanValue("IsLogicalRelationship");
                            tableRelationship.IsDefaultRelationship = xRelationship.GetAttributeBooleanValue("IsDefaultRelationship");

                            // Pull out the table name
                            tableRelationship.Description = xRelationship.Attribute("Description").Value;

                            // If this relationship is a logical relationship or a default relationship, there
                            // will be no field mappings for it, just a FullDestinationTableName attribute
                            //  so create a new field mapping from the table name, and
                            // empty strings for the fromfield and tofield
                            if (tableRelationship.IsLogicalRelationship || tableRelationship.IsDefaultRelationship)
                            {
                                // Logical and default rows still get exactly one mapping, so the
                                // first mapping of every row always carries the destination table
                                // name.
                                FieldMapping fieldMapping = new FieldMapping();
                                fieldMapping.TableName = xRelationship.Attribute("FullDestinationTableName").Value;
                                fieldMapping.FromFieldName = "";
                                fieldMapping.ToFieldName = "";
                                tableRelationship.FieldMappings.Add(fieldMapping);
                            }
                            else
                            {
                                // Only the first FieldMapping gets the table name. For a key of
                                // two field pairs, the rows are (table, a, b) and ("", c, d), so
                                // the table name appears only once in the list.
                                Boolean bFirstTimeThrough = true;
                                foreach (XElement xFieldMapping in xRelationship.Elements("FieldMapping"))
                                {
                                    // Create a new field mapping for the table relationship
                                    FieldMapping fieldMapping = new FieldMapping();

                                    // get the table name here if this is the first time through
                                    fieldMapping.TableName = (bFirstTimeThrough) ? xRelationship.Attribute("FullDestinationTableName").Value : "";

                                    // Store the FullSourceFieldName from the FieldMapping element
                                    fieldMapping.FromFieldName = xFieldMapping.Attribute("FullSourceFieldName").Value;

                                    // Store the FullDestinationFieldName from the FieldMapping element
                                    fieldMapping.ToFieldName = xFieldMapping.Attribute("FullDestinationFieldName").Value;

                                    // Add the fieldmapping to the table relationship
                                    tableRelationship.FieldMappings.Add(fieldMapping);

                                    // Set the flag
                                    bFirstTimeThrough = false;
                                }
                            }

                            // Add the table relationship to the list
                            listTableRelationships.Add(tableRelationship);
                        }

                        // Increment the index
                        nIndex++;
                    }
                }
            }
            catch
            {
            }
            // Set the public property
            TableRelationships = new ObservableCollection<TableRelationship>(listTableRelationships);
        }

        #endregion // Private Methods

        #region Implementation of IDisposable

        public void Dispose()
        {
            // Cleanup
            Dispose(true);

            // Tell the CLR to not bother calling the finalizer
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <param name="disposing">true if managed resources should be freed.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The view model disposes the container passed to its constructor, so the caller must
            // not use that container after disposing this object.
            if (disposing && _container != null)
            {
                // Release the container
                _container.Dispose();
            }
        }
        #endregion // IDisposable
    }
}
