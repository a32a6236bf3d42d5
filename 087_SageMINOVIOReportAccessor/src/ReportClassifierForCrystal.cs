using System;
using System.Collections.Generic;
using Sage.MINOVIO.CloudIntegration.Common;
using Sage.MINOVIO.DataConnectionProvider;
using Sage.Data;
using Sage.Data.ELNETIA;
using Sage.Business.Reporting;
using ElnetiaUtil = Sage.Data.ELNETIA;
using Sage.Data.ELNETIA.Interfaces;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// This class is used to determine whether or not a report supports either job filtering or vendor filtering.
    ///The report and its tables are analyzed to determine this information.
    /// </summary>
    public class ReportClassifierForCrystal : IDisposable
    {
        #region Private Fields

        // Report-related properties
        private Report _report;
        private bool _reportLoaded = false;
        private DescriptionModeEnum _descMode;
        private string _reportPath = string.Empty;
        private string[] _tsTableNames;
        private bool _alreadyDisposed = false;
        /// <summary>
        /// The order here is the order SupportsFilterByApps searches in. Every entry must also be
        /// added to _tableListMap in BuildTableListMap, or GetTableList throws KeyNotFoundException
        /// for it.
        /// </summary>
        private readonly string[] _appAbbr = new string[]{"AP", "AR", "AB", "BL", "CM", "CN", "EQ", "GL", "IA", "JC", "PJ", "PM", "PR", "RT", "TC", "TX"};

        private APTableListForJobFilter _apTableListForJob = null;
        private ARTableListForJobFilter _arTableListForJob = null;
        private ABTableListForJobFilter _abTableListForJob = null;
        private BLTableListForJobFilter _blTableListForJob = null;
        private CMTableListForJobFilter _cmTableListForJob = null;
        private CNTableListForJobFilter _cnTableListForJob = null;
        private EQTableListForJobFilter _eqTableListForJob = null;
        private GLTableListForJobFilter _glTableListForJob = null;
        private IATableListForJobFilter _iaTableListForJob = null;
        private JCTableListForJobFilter _jcTableListForJob = null;
        private PJTableListForJobFilter _pjTableListForJob = null;
        private PMTableListForJobFilter _pmTableListForJob = null;
        private PRTableListForJobFilter _prTableListForJob = null;
        private RTTableListForJobFilter _rtTableListForJob = null;
        private TCTableListForJobFilter _tcTableListForJob = null;
        private TXTableListForJobFilter _txTableListForJob = null;

        private APTableListForVendorFilter _apTableListForVendor = null;
        private ARTableListForVendorFilter _arTableListForVendor = null;
        private ABTableListForVendorFilter _abTableListForVendor = null;
        private BLTableListForVendorFilter _blTableListForVendor = null;
        private CMTableListForVendorFilter _cmTableListForVendor = null;
        private CNTableListForVendorFilter _cnTableListForVendor = null;
        private EQTableListForVendorFilter _eqTableListForVendor = null;
        private GLTableListForVendorFilter _glTableListForVendor = null;
        private IATableListForVendorFilter _iaTableListForVendor = null;
        private JCTableListForVendorFilter _jcTableListForVendor = null;
        private PJTableListForVendorFilter _pjTableListForVendor = null;
        private PMTableListForVendorFilter _pmTableListForVendor = null;
        private PRTableListForVendorFilter _prTableListForVendor = null;
        private RTTableListForVendorFilter _rtTableListForVendor = null;
        private TCTableListForVendorFilter _tcTableListForVendor = null;
        private TXTableListForVendorFilter _txTableListForVendor = null;
        
        /// <summary>
        /// A two-dimensional map indexed by an Application abbreviation and a filter type.  Valid filter types are Job and Vendor.
        /// </summary>
        private Dictionary<string, Dictionary<InternalClassificationTypeEnum, List<KeyValuePair<string, string>>>> _tableListMap;
        #endregion

        /// <summary>
        /// This type is used to determine what type of filter may be applied to a Sage 100 or Sage 300 report.
        /// A report may support both job filter and vendor filter at the same time.
        /// </summary>
        internal enum InternalClassificationTypeEnum
        {
            Job,        ///< Report supports filter by job
            Vendor      ///< Report supports filter by vendor
        }
        
        /// <summary>
        /// Default constructor.  
        /// Property ReportPath is initialized to an empty string. 
        /// </summary>
        public ReportClassifierForCrystal() {}

        /// <summary>
        /// Constructor that passes in a report path. 
        /// </summary>
        /// <param name="reportPath">An absolute (full) path to a Crystal report on disk.</param>
        public ReportClassifierForCrystal( string reportPath )
        {
            // This path is used by the first LoadReport, which either the caller or any of the
            // query methods triggers.
            _reportPath = reportPath;
        }       
        
        #region Destructor/IDisposable

        /// <summary>
        /// Destructor
        /// </summary>
        ~ReportClassifierForCrystal()
        {
            Dispose( false );
        }        

        /// <summary>
        /// Implements IDisposable. Do not make this method virtual.  
        /// A derived class should not be able to override this method.
        /// </summary>
        public void Dispose()
        {
            Dispose( true );
            // This object will be cleaned up by the Dispose
            // method, so call System.GC.SuppressFinalize to
            // take this object off the finalization queue and
            // prevent finalization code from executing a second
            // time.
            GC.SuppressFinalize( this );
        }

        /// <summary>
        /// Overridable dispose method called by classes in an object hierarchy to clean up and dispose of internally managed objects.
        /// </summary>
        /// <param name="isDisposing">A flag indicating whether dispose is in progress</param>
        protected virtual void Dispose( bool isDisposing )
        {
            // If you need thread safety, use a lock around these
            // operations, as well as in your methods that use the resource.
            if ( !_alreadyDisposed )
            {
                // The report is disposed only on the explicit Dispose path. From the finalizer,
                // the managed Report object may already have been finalized and must not be
                // touched.
                if ( isDisposing )
                {
                    // unload report
                    UnloadReport();                                 
                }

                // Set even on the finalizer path, so any later Dispose call does nothing.
                _alreadyDisposed = true;
            }
        }
        
        #endregion

        /// <summary>
        /// Loads a report for ReportPath.
        /// </summary>
        public void LoadReport()
        {
            _report = new Report();
            // The description mode and table names are read only when the load succeeds. After a
            // failed load they keep their previous values, which are cleared after UnloadReport.
            _reportLoaded = _report.Load( _reportPath );
            if (_reportLoaded)
            {
                // File-type and record-type lookups and the filter table lists all depend on this
                // mode, so it must be read before any of them.
                _descMode = _report.GetDescriptionMode( true );
                _tsTableNames = _report.GetTableNames( false );
            }
        }

        /// <summary>
        /// Loads a report for the incoming parameter.
        /// </summary>
        /// <param name="reportPath">An absolute (full) path to a Crystal report on disk.</param>
        /// <returns>A flag indicating whether or not the report was successfully loaded.</returns>
        public bool LoadReport( string reportPath )
        {
            // Ensure that the prior report is unloaded.
            UnloadReport();

            // Set the private field.
            _reportPath = reportPath;

            // Load the specified report
            LoadReport();

            // set the return value to the return value from the internal load method.
            return _reportLoaded;
        }

        /// <summary>
        /// Unloads an existing report for ReportPath.
        /// </summary>
        /// <remarks>
        /// This method may used to conserve memory.
        /// Calling this method also resets the value of _reportPath.
        /// </remarks>
        public void UnloadReport()
        {
            // Does nothing unless the last load succeeded. When it does act, it also clears the
            // path, so a later parameterless LoadReport has no path to load.
            if( _reportLoaded && _report != null )
            {                
                _report.Dispose();
                _report = null;
                _reportLoaded = false;
                _reportPath = String.Empty;
                _descMode = 0;
                _tsTableNames = null;
            }            
        }

        /// <summary>
        /// This method determines whether the tables referenced in a Crystal report are supported by this assembly.  
        /// If a table is not supported, an exception is thrown.  
        /// Tables supported by Sage 300 are supported by this method.  
        /// Tables supported by Sage 100 are not supported by this method, currently. 
        /// Tables other than Sage 100 or Sage 300 are not supported by this method, currently. 
        /// </summary>
        /// <param name="bThrowException">A switch to toggle throwing an exception if an unsupported table is detected</param>
        /// <returns>A flag indicating whether the report's tables are supported</returns>
        public bool ValidTables(bool bThrowException)
        {
            if (!_reportLoaded)
            {
                LoadReport();
            }

            bool supported = true;

            // With no table names, for example after a failed load, the report counts as
            // supported.
            if( _tsTableNames != null)
            {
                foreach( string tableName in _tsTableNames )
                {
                    String fileKeyDesc = Report.GetFileType( tableName, _descMode );
                    try
                    {
                        // This call is used only for its exception, which marks the table's file
                        // type as unsupported.
                        FileHelpers.GetDefaultFileNamesForFileExtension( fileKeyDesc );
                    }
                    catch(Exception e)
                    {
                        // When bThrowException is false, all tables are still checked, and the
                        // result is false if any table was unsupported. When it is true, the first
                        // unsupported table throws and the remaining tables are not checked.
                        supported = false;
                        if(bThrowException)
                        {
                            throw new Exception(e.Message);
                        }
                    }
                }
            }
            return supported;
        }

        /// <summary>
        /// Determines if a Sage 100 or Sage 300 report supports the job filter.
        /// </summary>
        /// <remarks>
        ///     <para>
        /// The filter type is enumerated in this class and valid values include Job, Vendor. 
        /// Virtually all Sage 100 and 300 financial report support job filtering.
        /// Virtually many Sage 100 and 300 reports support vendor filtering.
        /// </para>
        /// </remarks>
        /// <returns>True if the report supports the filter, false otherwise.</returns>
        public bool SupportsJobFilter()
        {
            if(!_reportLoaded)
            {
                LoadReport();
            }
            // Must run after the load check, because the table lists are built from the loaded
            // report's description mode.
            BuildTableListMap();
            return SupportsFilterByApps(InternalClassificationTypeEnum.Job);
        }

        /// <summary>
        /// Determines if a Sage 100 or Sage 300 report supports the vendor filter.
        /// </summary>
        /// <remarks>
        ///     <para>
        /// The filter type is enumerated in this class and valid values include Job, Vendor. 
        /// Virtually all Sage 100 and 300 financial report support job filtering.
        /// Virtually many Sage 100 and 300 reports support vendor filtering.
        /// </para>
        /// </remarks>
        /// <returns>True if the report supports the filter, false otherwise.</returns>
        public bool SupportsVendorFilter()
        {
            if(!_reportLoaded)
            {
                LoadReport();
            }
            // Must run after the load check, because the table lists are built from the loaded
            // report's description mode.
            BuildTableListMap();
            return SupportsFilterByApps(InternalClassificationTypeEnum.Vendor);
        }

        /// <summary>
        /// Gets a report text filter for Sage 100 or Sage 300 Job
        /// </summary>
        /// <param name="jobValue">A valid Sage 100 or Sage 300 Job Number</param>
        /// <returns>The filter text as {jetengines.job_id} = "100" for example</returns>
        public string GetJobFilterText(string jobValue)
        {
            string filterText = "";
            string table;
            string tableAlias;
            string recordType;
            string fileType;
            string keyStr;
            string fieldName;
            if (!_reportLoaded)
            {
                LoadReport();
            }            

            FieldListForJobFilter fieldListForJobFilter = new FieldListForJobFilter(_descMode);
            if( _tsTableNames != null)
            {
                foreach( string tableName in _tsTableNames )
                {
                    table = tableName;
                    fileType = Report.GetFileType( table, _descMode );
                    recordType = Report.GetRecordType( table, _descMode );
                    // The lookup key joins file type and record type with an underscore. For
                    // example, file type "F" and record type "R" give "F_R".
                    keyStr = fileType + "_" +  recordType;
                    if (fieldListForJobFilter.FieldList.ContainsKey(keyStr))
                    {
                        fieldName = fieldListForJobFilter.FieldList[keyStr];
                        tableAlias = _report.GetTableAliasForTableName(tableName);
                        // Only the first table in report order that has a job field is used.
                        // Embedded double quotes are doubled, so a null job gives "" and job 10"A
                        // gives "10""A". The result looks like {alias.field} = "10""A".
                        filterText = "{" + tableAlias + "." + fieldName + "} = " + "\"" + (jobValue ?? string.Empty).Replace("\"", "\"\"") + "\"";
                        break;
                    }
                }
            }
            // The result is empty when the report has no tables or none of its tables has a job
            // field.
            return filterText;
        }

        /// <summary>
        /// Gets a report text filter for Sage 100 or Sage 300 Vendor
        /// </summary>
        /// <param name="vendorValue">A valid Sage 100 or Sage 300 Vendor Number</param>
        /// <returns>The filter text as {apvdmast.vendor_id} = "100" for example</returns>
        public string GetVendorFilterText(string vendorValue)
        {
            string filterText = "";
            string table;
            string tableAlias;
            string recordType;
            string fileType;
            string keyStr;
            string fieldName;
            if (!_reportLoaded)
            {
                LoadReport();
            }            

            FieldListForVendorFilter fieldListForVendorFilter = new FieldListForVendorFilter(_descMode);
            if( _tsTableNames != null)
            {
                foreach( string tableName in _tsTableNames )
                {
                    table = tableName;
                    fileType = Report.GetFileType( table, _descMode );
                    recordType = Report.GetRecordType( table, _descMode );
                    keyStr = fileType + "_" +  recordType;
                    if (fieldListForVendorFilter.FieldList.ContainsKey(keyStr))
                    {
                        fieldName = fieldListForVendorFilter.FieldList[keyStr];
                        tableAlias = _report.GetTableAliasForTableName(tableName);
                        // Only the first table in report order that has a vendor field is used.
                        // Quotes are doubled as in the job filter, and a null vendor gives "".
                        filterText = "{" + tableAlias + "." + fieldName + "} = " + "\"" + (vendorValue ?? string.Empty).Replace("\"", "\"\"") + "\"";
                        break;
                    }
                }
            }
            // The result is empty when no table of the report has a vendor field.
            return filterText;
        }

        private void InitializeFilterTableLists()
        {
            _apTableListForJob = new APTableListForJobFilter(_descMode);
            _arTableListForJob = new ARTableListForJobFilter(_descMode);
            _abTableListForJob = new ABTableListForJobFilter();
            _blTableListForJob = new BLTableListForJobFilter(_descMode);
            _cmTableListForJob = new CMTableListForJobFilter();
            _cnTableListForJob = new CNTableListForJobFilter(_descMode);
            _eqTableListForJob = new EQTableListForJobFilter(_descMode);
            _glTableListForJob = new GLTableListForJobFilter(_descMode);
            _iaTableListForJob = new IATableListForJobFilter(_descMode);
            _jcTableListForJob = new JCTableListForJobFilter(_descMode);
            _pjTableListForJob = new PJTableListForJobFilter(_descMode);
            _pmTableListForJob = new PMTableListForJobFilter();
            _prTableListForJob = new PRTableListForJobFilter(_descMode);
            _rtTableListForJob = new RTTableListForJobFilter();
            _tcTableListForJob = new TCTableListForJobFilter(_descMode);
            _txTableListForJob = new TXTableListForJobFilter();

            _apTableListForVendor = new APTableListForVendorFilter(_descMode);
            _arTableListForVendor = new ARTableListForVendorFilter();
            _abTableListForVendor = new ABTableListForVendorFilter();
            _blTableListForVendor = new BLTableListForVendorFilter(_descMode);
            _cmTableListForVendor = new CMTableListForVendorFilter();
            _cnTableListForVendor = new CNTableListForVendorFilter();
            _eqTableListForVendor = new EQTableListForVendorFilter(_descMode);
            _glTableListForVendor = new GLTableListForVendorFilter(_descMode);
            _iaTableListForVendor = new IATableListForVendorFilter(_descMode);
            _jcTableListForVendor = new JCTableListForVendorFilter(_descMode);
            _pjTableListForVendor = new PJTableListForVendorFilter(_descMode);
            _pmTableListForVendor = new PMTableListForVendorFilter(_descMode);
            _prTableListForVendor = new PRTableListForVendorFilter();
            _rtTableListForVendor = new RTTableListForVendorFilter();
            _tcTableListForVendor = new TCTableListForVendorFilter();
            _txTableListForVendor = new TXTableListForVendorFilter();
        }

        /// <summary>
        /// Determines whether a report's tables may be used to filter the report by the specified filterType.
        /// A report may support Job or Vendor filtering, for example, or both of them at the same time.
        /// </summary>
        /// <param name="filterType">A value of the enumeration InternalClassificationTypeEnum.  Supported values are Job and Vendor.</param>
        /// <returns>True if the report supports the filter, false otherwise.</returns>
        private bool SupportsFilterByApps(InternalClassificationTypeEnum filterType)
        {
            bool supports = false;
            foreach( string appAbbr in _appAbbr )
            {
                // Stops at the first application whose list matches any report table, so the
                // result is true if any application matches. The order of _appAbbr changes only
                // how long the search takes.
                supports = SupportsFilterByApp(appAbbr, filterType);
                if(supports)
                {
                    break;
                }
            }
            return supports;
        }

        /// <summary>
        /// Determines whether a report's tables may be used to filter the report by the specified filterType and application.
        /// A report may support Job or Vendor filtering, for example, or both of them at the same time.
        /// </summary>
        /// <param name="app">A two-character Sage 100 or Sage 300 application code, such as GL or IA</param>
        /// <param name="filterType">A value of the enumeration InternalClassificationTypeEnum.  Supported values are Job and Vendor.</param>
        /// <returns>True if the report supports the filter, false otherwise.</returns>
        private bool SupportsFilterByApp(string app, InternalClassificationTypeEnum filterType)
        {
            List<KeyValuePair<string, string>> tableList = new List<KeyValuePair<string, string>>();
            tableList = GetTableList(app, filterType);
            return SupportsFilter(tableList);
        }

        /// <summary>
        /// Used by an internal method to get the correct table list for the application and filter type.
        /// </summary>
        /// <param name="app">The two-character application abbreviation for a Sage 100 or Sage 300 application</param>
        /// <param name="filterType">A value of the type InternalClassificationTypeEnum.  Supported values include Job and Vendor.</param>
        /// <returns>A list of Sage 100 and/or Sage 300 tables</returns>
        private List<KeyValuePair<string, string>> GetTableList(string app, InternalClassificationTypeEnum filterType)
        {
            List<KeyValuePair<string, string>> tableList = new List<KeyValuePair<string, string>>();
            // Indexes the map directly. BuildTableListMap must run first, and app must be one of
            // the abbreviations it added. Otherwise this throws rather than returning an empty
            // list.
            tableList = _tableListMap[app][filterType];
            return tableList;
        }

        /// <summary>
        /// Used by an internal method to build a cross-referenced map used to quickly indentify the tables referenced in a report.
        /// </summary>
        private void BuildTableListMap()
        {
            // The map is replaced on each SupportsJobFilter or SupportsVendorFilter call, so
            // nothing from a previous report is carried over.
            _tableListMap = new Dictionary<string, Dictionary<InternalClassificationTypeEnum, List<KeyValuePair<string, string>>>>();
            // The table lists are built from _descMode, so this must run after a successful
            // LoadReport. The lists are rebuilt on every call, so they always follow the current
            // description mode.
            InitializeFilterTableLists(); // resets the list maps with their corresponding tools object values

            AddTableListToMap("AP", _apTableListForJob.TableList, _apTableListForVendor.TableList);
            AddTableListToMap("AR", _arTableListForJob.TableList, _arTableListForVendor.TableList);
            AddTableListToMap("AB", _abTableListForJob.TableList, _abTableListForVendor.TableList);
            AddTableListToMap("BL", _blTableListForJob.TableList, _blTableListForVendor.TableList);
            AddTableListToMap("CM", _cmTableListForJob.TableList, _cmTableListForVendor.TableList);
            AddTableListToMap("CN", _cnTableListForJob.TableList, _cnTableListForVendor.TableList);
            AddTableListToMap("EQ", _eqTableListForJob.TableList, _eqTableListForVendor.TableList);
            AddTableListToMap("GL", _glTableListForJob.TableList, _glTableListForVendor.TableList);
            AddTableListToMap("IA", _iaTableListForJob.TableList, _iaTableListForVendor.TableList);
            AddTableListToMap("JC", _jcTableListForJob.TableList, _jcTableListForVendor.TableList);
            AddTableListToMap("PJ", _pjTableListForJob.TableList, _pjTableListForVendor.TableList);
            AddTableListToMap("PM", _pmTableListForJob.TableList, _pmTableListForVendor.TableList);
            AddTableListToMap("PR", _prTableListForJob.TableList, _prTableListForVendor.TableList);
            AddTableListToMap("RT", _rtTableListForJob.TableList, _rtTableListForVendor.TableList);
            AddTableListToMap("TC", _tcTableListForJob.TableList, _tcTableListForVendor.TableList);
            AddTableListToMap("TX", _txTableListForJob.TableList, _txTableListForVendor.TableList);
        }

        private void AddTableListToMap(string appName, List<KeyValuePair<string, string>> jobTableList, List<KeyValuePair<string, string>> vendorTableList)
        {
            Dictionary<InternalClassificationTypeEnum, List<KeyValuePair<string, string>>> map = new Dictionary<InternalClassificationTypeEnum, List<KeyValuePair<string, string>>>();
            map.Add(InternalClassificationTypeEnum.Job, jobTableList);
            map.Add(InternalClassificationTypeEnum.Vendor, vendorTableList);
            // Dictionary.Add throws ArgumentException if appName is already present, so each
            // application abbreviation may be added only once per map.
            _tableListMap.Add(appName, map);
        }

        private bool SupportsFilter(List<KeyValuePair<string, string>> tableList)
        {
            bool supports = false;
            // A report that failed to load leaves _tsTableNames null, so it supports no filter.
            if ( _tsTableNames != null )
            {
                foreach( string tableName in _tsTableNames )
                {
                    string fileType = Report.GetFileType( tableName, _descMode );
                    string recType =  Report.GetRecordType( tableName, _descMode );
                    supports = SupportsFilter( fileType, recType, tableList );
                    if( supports )
                    {
                        break;
                    }
                }
            }
            return supports;
        }

        private static bool SupportsFilter(string fileType, string recType, List<KeyValuePair<string, string>> tableList)
        {
            bool supports = false;
            foreach (KeyValuePair<string, string> kvp in tableList)
            {
                // A table matches only when both its file type and its record type equal one pair
                // in the list. Case is ignored, using the current culture. An empty list never
                // matches.
                supports = (fileType.Equals(kvp.Key, StringComparison.CurrentCultureIgnoreCase) && recType.Equals(kvp.Value, StringComparison.CurrentCultureIgnoreCase));
                if (supports)
                {
                    break;
                }
            }
            return supports;
        }
    }
}
