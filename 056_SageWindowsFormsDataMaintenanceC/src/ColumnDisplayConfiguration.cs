/*
 * Holds the display settings for one column as plain get/set properties: table and column names
 * for both the data table and the data source, required, controlled and initially-hidden flags, an
 * initial order, and optional calculation, availability and display-text components. No property
 * checks or converts its value, and none depends on another.
 */
using System.Windows.Forms;
using Sage.Windows.Forms.AOF;
using Sage.Windows.Forms;
using Sage.Windows;
using Sage.Business.Shared;


namespace Sage.Windows.Forms.DataMaintenanceControl
{
	public class ColumnDisplayConfiguration
	{
		private string _name;
		/// <summary>
		/// The data table names and the data source names are stored separately, and nothing here
		/// copies or maps one pair onto the other, so each pair must be set on its own.
		/// </summary>
		private string _sTableName;
		private string _sColumnName;
		private string _dsColumnName;
		private string _dsTableName;
		private bool _bRequired;
		private bool _bControlColumn;
		/// <summary>
		/// Stays 0 until set; negative or duplicate orders are stored as given.
		/// </summary>
		private int _nInitialColumnOrder;
		/// <summary>
		/// The three component fields stay null until assigned, so a caller reading any that was
		/// not set gets null.
		/// </summary>
		private ICalculation	_calculationObj;
		private IFieldAvailable _columnAvailableObj;
		private bool   _bHideInitially;
		private IProvideDisplayText _displayTextProvider;  

		//Default constructor
		public ColumnDisplayConfiguration()
		{
		}
		
		public string ColumnDisplayConfigurationName
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}
	
		public string ColumnName
		{
			get
			{
				return _sColumnName;
			}
			set
			{
				_sColumnName = value;
			}
		}
		
		public string DataTableName
		{
			get
			{
				return _sTableName;
			}
			set
			{
				_sTableName = value;
			}
		}
		
		public string DataSourceTableName
		{
			get
			{
				return _dsTableName;
			}
			set
			{
				_dsTableName= value;
			}
		}
	
		public string DataSourceColumnName
		{
			get
			{
				return _dsColumnName;
			}
			set
			{
				_dsColumnName = value;
			}
		}
	
		public bool IsRequired
		{
			get
			{
				return _bRequired;
			}
			set
			{
				_bRequired = value;
			}
		}
		
		public bool IsControlled
		{
			get
			{
				return _bControlColumn;
			}
			set
			{
				_bControlColumn = value;
			}
		}
	
		public bool InitiallyHideColumn
		{
			get
			{
				return _bHideInitially;
			}
			set
			{
				_bHideInitially = value;
			}
		}
		
		public ICalculation CalculationComponent
		{
			get
			{
				return _calculationObj;
			}
			set
			{
				_calculationObj = value;
			}
		}
	
		public int InitialColumnOrder
		{
			get
			{
				return _nInitialColumnOrder;
			}
			set
			{
				_nInitialColumnOrder = value;
			}
		}
	
		public IFieldAvailable AvailabilityComponent
		{
			get
			{
				return _columnAvailableObj;
			}
			set
			{
				_columnAvailableObj = value;
			}
		}
		
		public IProvideDisplayText DisplayTextProvider
		{
			get
			{
				return _displayTextProvider;
			}
			set
			{
				_displayTextProvider = value;
			}
		}
    }
}
