/*
 * Loads one named data maintenance control configuration from metadata and exposes it read-only.
 * The constructor takes the session from the working set and creates an entity service. It then
 * reads the configuration row by name, builds a query builder for the configured entity with
 * optional filter criteria, and reads the column display configurations for the loaded id.
 * Drill-down jumps are read lazily through the same entity service on first access. Three
 * connection types are kept apart: metadata for configuration, columns and jumps; filter for the
 * filter reference lookup; and data, passed to the query builder.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Data;

using Sage.AOF;
using Constants = Sage.AOF.Constants;
using Sage.Windows.Forms.AOF;
using JallaNor.QueryBuilder;
using Sage.Activation;
using Sage.Business.AOF;

using Sage.Business.Shared;
using Sage.Configuration;

namespace Sage.Windows.Forms.DataMaintenanceControl
{
    public class DMCConfiguration : IDisposable
    {
        /// <summary>
        /// Stays -1 until the configuration row is read.
        /// </summary>
        private long _DMCId = -1;
        private string _Name = String.Empty;
        private bool _ShowBreadCrumbs = false;
        private bool _ShowNavigation = false;
        private bool _ShowFilter = false;
        private bool _ShowSearch = false;
        private bool _ShowCalculations = false;
        private string _WindowTitle = null;
        /// <summary>
        /// int.MaxValue unless the row carries a non-null MaxRows value; passed on to the query
        /// builder.
        /// </summary>
        private int _MaxRows = int.MaxValue;
        private string _FilterReferenceName = null;
        private string _FilterDisplayName = null;

        private JallaNor.QueryBuilder.QueryBuilder _queryBuilder;

        /// <summary>
        /// Read from the EntityActionReferenceId column and exposed as EntityReferenceId.
        /// </summary>
        private long _EntityActionReferenceId = 0;

        public long DmcId
        {
            get { return _DMCId; }
        }

        public string Name
        {
            get { return _Name; }
        }

        public bool ShowBreadCrumbs
        {
            get { return _ShowBreadCrumbs; }
        }

        public bool ShowNavigation
        {
            get { return _ShowNavigation; }
        }

        public bool ShowFilter
        {
            get { return _ShowFilter; }
        }

        public bool ShowSearch
        {
            get { return _ShowSearch; }
        }

        public bool ShowCalculations
        {
            get { return _ShowCalculations; }
        }

        public string WindowTitle
        {
            get { return _WindowTitle; }
        }

        public int MaxRows
        {
            get { return _MaxRows; }
        }

        public long EntityReferenceId
        {
            get { return _EntityActionReferenceId; }
        }

        public JallaNor.QueryBuilder.QueryBuilder QueryBuilder
        {
            get { return _queryBuilder; }
        }

        public string FilterReferenceName
        {
            get { return _FilterReferenceName; }
        }

        public string FilterDisplayName
        {
            get { return _FilterDisplayName; }
        }

        /// <summary>
        /// Filled once in the constructor in the order the metadata rows come back;
        /// InitialColumnOrder is stored per item but not used for sorting here.
        /// </summary>
        private Collection<ColumnDisplayConfiguration> _lstColumnConfig = new Collection<ColumnDisplayConfiguration>();

        public Collection<ColumnDisplayConfiguration> ColumnDisplayConfigurationCollection
        {
            get { return _lstColumnConfig; }
        }

        public Collection<ColumnDisplayConfiguration> GetDynamicColumnDisplayConfigurationCollection(DataTable table)
        {
            // This is a copy of ColumnDisplayConfigurationCollection, so the table's column
            // configurations are added to the copy only.
            Collection<ColumnDisplayConfiguration> collection = new Collection<ColumnDisplayConfiguration>(new System.Collections.Generic.List<ColumnDisplayConfiguration>(_lstColumnConfig));
            // Table entries are appended after the configured ones in column order: two configured
            // entries plus a table whose third column alone carries the property give three
            // entries. A null table returns just the copy, and the cast throws if the stored
            // property is not a ColumnDisplayConfiguration.
            if (table != null)
            {
                foreach (DataColumn column in table.Columns)
                {
                    if (column.ExtendedProperties.Contains("ColumnDisplayConfiguration"))
                    {
                        collection.Add((ColumnDisplayConfiguration)column.ExtendedProperties["ColumnDisplayConfiguration"]);
                    }
                }
            }

            return collection;
        }

        /// <summary>
        /// Null until DrillDownCollection is first read, then cached for the life of this object.
        /// </summary>
        private Collection<DMCJump> _dmcJumps = null;

        public Collection<DMCJump> DrillDownCollection
        {
            get
            {
                if (_dmcJumps == null)
                {
                    _dmcJumps = JumpMetadataReader.GetDMCJumpCollection(_es, Name, _metaDataConnectionType);
                }
                return _dmcJumps;
            }
        }

        /// <summary>
        /// Created in the constructor and reused for the lazy jump lookup.
        /// </summary>
        private IEntityService _es;

        private string _metaDataConnectionType;
        private string _filterConnectionType;
        private string _dataConnectionType;

        public DMCConfiguration(string name, string metaDataConnectionType, string filterConnectionType, string dataConnectionType)
        {
            _metaDataConnectionType = metaDataConnectionType;
            _filterConnectionType = filterConnectionType;
            _dataConnectionType = dataConnectionType;

            // The session is read from a fresh WorkingSet at working-set scope; if the entry is
            // missing or not an ISession, the as cast hands null to the factory.
            WorkingSetV1 ws = new WorkingSet();
            ISession session = ws.GetValue(Constants.Session, WorkingSetScope.WorkingSet) as ISession;
            _es = EntityServiceFactory.Create(session);

            // Order matters: the column query filters on _DMCId, which only the first call sets;
            // swapped, it would look up id -1.
            PopulateDMCConfigurationInformation(_es, name);
            PopulateColumnDisplayConfiguration(_es);
        }

        private void PopulateColumnDisplayConfiguration(IEntityService es)
        {
            Hashtable htParamValues = new Hashtable();
            htParamValues.Add("@DMCId", _DMCId);
            DataSet ds = es.GetEntity("ColumnDisplayConfiguration", "ColumnDisplayConfigurationByDMCId", htParamValues, new WorkingSet(), false, false, false, false, _metaDataConnectionType);
            // Each row becomes one ColumnDisplayConfiguration; Name, RequiredColumn,
            // ControlColumn, HideInitially and InitialColumnOrder are cast with no null check, so
            // DBNull in any of them throws InvalidCastException.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ColumnDisplayConfiguration cdc = new ColumnDisplayConfiguration();

                cdc.ColumnDisplayConfigurationName = ((string)dr["Name"]);
                if (dr["DataTableName"] != System.DBNull.Value)
                {
                    cdc.DataTableName = (string)dr["DataTableName"];
                }
                if (dr["DataRowColumnName"] != System.DBNull.Value)
                {
                    cdc.ColumnName = (string)dr["DataRowColumnName"];
                }
                cdc.IsRequired = (bool)dr["RequiredColumn"];
                cdc.IsControlled = (bool)dr["ControlColumn"];
                cdc.InitiallyHideColumn = (bool)dr["HideInitially"];

                if (dr["DataSourceTableName"] != System.DBNull.Value)
                {
                    cdc.DataSourceTableName = (string)dr["DataSourceTableName"];
                }
                if (dr["DataSourceColumnName"] != System.DBNull.Value)
                {
                    cdc.DataSourceColumnName = (string)dr["DataSourceColumnName"];
                }

                // A pluggable component is built only when its assembly, location and type are all
                // non-null. The location is resolved through PathRegistrar first, and the as cast
                // leaves the property null if the created object lacks the interface.
                if (dr["CalculationCompAssembly"] != DBNull.Value && dr["CalculationCompLocation"] != DBNull.Value && dr["CalculationCompType"] != DBNull.Value)
                {
                    string assembly = (string)dr["CalculationCompAssembly"];
                    string location = (string)dr["CalculationCompLocation"];
                    string type = (string)dr["CalculationCompType"];

                    ICalculation calculationComponent = TypeFactory.CreateDotNetComponent(assembly, type, PathRegistrar.ResolveUrl(location)) as ICalculation;
                    cdc.CalculationComponent = calculationComponent;
                }
                if (dr["AvailabilityCompAssembly"] != DBNull.Value && dr["AvailabilityCompLocation"] != DBNull.Value && dr["AvailabilityCompType"] != DBNull.Value)
                {
                    string assembly = (string)dr["AvailabilityCompAssembly"];
                    string location = (string)dr["AvailabilityCompLocation"];
                    string type = (string)dr["AvailabilityCompType"];

                    IFieldAvailable availabilityComponent = TypeFactory.CreateDotNetComponent(assembly, type, PathRegistrar.ResolveUrl(location)) as IFieldAvailable;
                    cdc.AvailabilityComponent = availabilityComponent;
                }
                if (dr["DisplayTextProviderCompAssembly"] != DBNull.Value && dr["DisplayTextProviderCompLocation"] != DBNull.Value && dr["DisplayTextProviderCompType"] != DBNull.Value)
                {
                    string assembly = (string)dr["DisplayTextProviderCompAssembly"];
                    string location = (string)dr["DisplayTextProviderCompLocation"];
                    string type = (string)dr["DisplayTextProviderCompType"];

                    IProvideDisplayText displayTextProvider = TypeFactory.CreateDotNetComponent(assembly, type, PathRegistrar.ResolveUrl(location)) as IProvideDisplayText;
                    cdc.DisplayTextProvider = displayTextProvider;
                }
                cdc.InitialColumnOrder = (int)dr["InitialColumnOrder"];

                _lstColumnConfig.Add(cdc);
            }
        }

        private void PopulateDMCConfigurationInformation(IEntityService es, string name)
        {
            Hashtable htParamValues = new Hashtable();
            htParamValues.Add("@Name", name);

            DataSet ds = es.GetEntity("DMCConfiguration", "GetByName", htParamValues, new WorkingSet(), false, false, false, false, _metaDataConnectionType);

            // Only the first row is used: an empty result throws here, and further rows with the
            // same name are ignored.
            DataRow dr = ds.Tables[0].Rows[0] as DataRow;

            // Unboxing casts need exact column types, so DMCId must arrive as Int64 and MaxRows as
            // Int32.
            _DMCId = (long)dr["DMCId"];
            _Name = (string)dr["Name"];
            _ShowBreadCrumbs = (bool)dr["ShowBreadCrumbs"];
            _ShowNavigation = (bool)dr["ShowNavigation"];
            _ShowFilter = (bool)dr["ShowFilter"];
            _ShowSearch = (bool)dr["ShowSearch"];
            _ShowCalculations = (bool)dr["ShowCalculations"];
            _EntityActionReferenceId = (long)dr["EntityActionReferenceId"];

            if (!dr.IsNull("WindowTitle"))
            {
                _WindowTitle = (string)dr["WindowTitle"];
            }
            // These three columns may be absent from the result, so each is checked with
            // Columns.Contains before IsNull, whereas WindowTitle must exist.
            if (dr.Table.Columns.Contains("FilterReferenceName") && !dr.IsNull("FilterReferenceName"))
            {
                _FilterReferenceName = (string)dr["FilterReferenceName"];
            }
            if (dr.Table.Columns.Contains("FilterName") && !dr.IsNull("FilterName"))
            {
                _FilterDisplayName = (string)dr["FilterName"];
            }
            if (dr.Table.Columns.Contains("MaxRows") && !dr.IsNull("MaxRows"))
            {
                _MaxRows = (int)dr["MaxRows"];
            }

            // EntitySet, Entity and EntityOperationSet name what the query builder will query on
            // the data connection.
            string service = (string)dr["EntitySet"];
            string entity = (string)dr["Entity"];
            string operationSet = (string)dr["EntityOperationSet"];
            _queryBuilder = new JallaNor.QueryBuilder.QueryBuilder(service, entity, operationSet, _metaDataConnectionType, _dataConnectionType);
            _queryBuilder.MaxRows = _MaxRows;
            _queryBuilder.MetaDataConnectionType = _metaDataConnectionType;

            InitializeFilters();
        }

        private void InitializeFilters()
        {
            // A filter is applied only when both names are set; the first FilterReference row for
            // the reference name is taken, and its filter row named by FilterDisplayName becomes a
            // query criterion under that same name.
            if (!string.IsNullOrEmpty(FilterReferenceName) && !string.IsNullOrEmpty(FilterDisplayName))
            {
                JallaNor.QueryBuilder.FilterReferenceDataSet.FilterReferenceRow row = FilterReferenceDataSet.SelectByFilterReferenceName(FilterReferenceName, _filterConnectionType).FilterReference[0];

                // add the filter to the query builder
                if (!string.IsNullOrEmpty(FilterDisplayName))
                {
                    _queryBuilder.AddCriteria(FilterDisplayName, row.GetFilterRow(FilterDisplayName));

                }
            }
        }

        /// <summary>
        /// Releases only the query builder; the entity service and cached jumps are left as they
        /// are.
        /// </summary>
        public void Dispose()
        {
            _queryBuilder.Dispose();
        }
    }
}
