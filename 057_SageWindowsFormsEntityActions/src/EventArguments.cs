#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using Sage.AOF;

using Sage.Windows.Forms.SyncfusionExtensions;

#endregion

namespace Sage.Windows.Forms.EntityActions
{
	#region ConfirmMessageEventArgs
	/// <summary>
	/// Cancel, from CancelEventArgs, starts false; a handler sets it to stop the delete.
	/// </summary>
	public class ConfirmMessageEventArgs : CancelEventArgs
	{
		#region Constructor
		public ConfirmMessageEventArgs(string sMessage, string sCaption)
		{
			_sMessage = sMessage;
			_sCaption = sCaption;
		}
		#endregion

		#region Properties
		#region ConfirmationMessage
		private string _sMessage;

		/// <summary>
		/// Gets or sets the message.
		/// </summary>
		/// <value>The message to show in the confirmation dialog.</value>
		public string ConfirmationMessage
		{
			get
			{
				return _sMessage;
			}
			set
			{
				_sMessage = value;
			}
		}
		#endregion
		#region ConfirmationCaption

		private string _sCaption;

		/// <summary>
		/// Gets or sets the caption.
		/// </summary>
		/// <value>The caption of the confirmation dialog.</value>
		public string ConfirmationCaption
		{
			get
			{
				return _sCaption;
			}
			set
			{
				_sCaption = value;
			}
		}
		#endregion
		#endregion
	}
	#endregion


	#region QueryRowPositionEventArgs
	/// <summary>
	/// The event argument sent with a QueryRowPositionEvent event
	/// </summary>
	public class QueryRowPositionEventArgs : EventArgs
	{
		#region Constructor
		public QueryRowPositionEventArgs(DataRow row)
		{
			_row = row;
		}
		#endregion
		#region Properties
		#region DataRowItemOfInterest
		private DataRow _row;

		/// <summary>
		/// The row whose position is queried
		/// </summary>
		public DataRow DataRowofInterest
		{
			get
			{
				return _row;
			}
		}
		#endregion

		#region PositionInformation
		/// <summary>
		/// Left at None until a listener answers the query.
		/// </summary>
		private DataRowPosition _ePos;

		/// <summary>
		/// property to set/retrieve the Position status
		/// </summary>
		public DataRowPosition PositionInformation
		{
			get
			{
				return _ePos;
			}
			set
			{
				_ePos = value;
			}
		}
		#endregion
		#endregion
	}
	#endregion


	#region RowSelectionChangeEventArgs
	/// <summary>
	/// Cancellable so a listener can refuse the row change.
	/// </summary>
	public class RowSelectionChangeEventArgs : CancelEventArgs
	{
		#region Constructor
		public RowSelectionChangeEventArgs(DataRow row, NavigationDirection eDirection)
			: base()
		{
			_Row = row;
			_eDirection = eDirection;
		}
		#endregion
		#region Properties
		#region Row
		private DataRow _Row;

		/// <summary>
		/// The currently selected row
		/// </summary>
		public DataRow CurrentRow
		{
			get
			{
				return _Row;
			}
			set
			{
				_Row = value;
			}
		}
		#endregion
		#region Direction
		private NavigationDirection _eDirection;

		/// <summary>
		/// The direction of the row navigation
		/// </summary>
		public NavigationDirection RowNavigationDirection
		{
			get
			{
				return _eDirection;
			}
			set
			{
				_eDirection = value;
			}
		}
		#endregion
		#endregion
	}
	#endregion


	#region ExportEventArgs
	/// <summary>
	/// The event argument sent with ActionHub Export event
	/// </summary>
	public class ExportEventArgs : EventArgs
	{
		#region constructor
		public ExportEventArgs()
			: base()
		{
		}

		public ExportEventArgs(ExportSettings settings)
			: this()
		{
			_settings = settings;
		}
		#endregion

		#region ExportInformation
		private ExportSettings _settings;
		/// <summary>
		/// Gets the information on Export
		/// </summary>
		public ExportSettings ExportInformation
		{
			get
			{
				// Created on first read, so this property never returns null.
				if (_settings == null)
				{
					_settings = new ExportSettings();
				}
				return _settings;
			}
		}
		#endregion
	}
	#endregion


	#region ActionEventArgs
	/// <summary>
	/// Perform event arguments Wraps
	/// </summary>
	public class ActionEventArgs : CancelEventArgs
	{
		#region Constructors
		/// <summary>
		/// Empty args are filled in by event listeners; any property may stay null if nobody
		/// handles the event.
		/// </summary>
		public ActionEventArgs()
			: base()
		{
		}

		public ActionEventArgs(DataView dv,
          List<DataRow> rows,
          List<DataColumn> columns,
          TaskSession session)
			: this()
		{
			_dv = dv;
			_Rows = rows;
			_Columns = columns;
			_taskSession = session;
		}
		#endregion

		#region DataView
		private DataView _dv;
		public DataView DataView
		{
			get
			{
				return _dv;
			}
			set
			{
				_dv = value;
			}
		}
		#endregion

		#region SelectedRows
		private List<DataRow> _Rows;

		/// <summary>
		/// The list of DataRows. Typically there will only be one row - the one
		/// under the context menu when the user invoked an action, but there may
		/// be more.
		/// </summary>
		public List<DataRow> SelectedRows
		{
			get
			{
				return _Rows;
			}
			set
			{
				_Rows = value;
			}
		}
		#endregion

		#region SelectedColumns
		private List<DataColumn> _Columns;

		/// <summary>
		/// The list of DataColumns. 
		/// </summary>
		public List<DataColumn> SelectedColumns
		{
			get
			{
				return _Columns;
			}
			set
			{
				_Columns = value;
			}
		}
		#endregion

		#region TaskSession
		private TaskSession _taskSession;

		public TaskSession TaskSession
		{
			get
			{
				return _taskSession;
			}
			set
			{
				_taskSession = value;
			}
		}
		#endregion
	}
	#endregion


	#region ActionAvailableEventArgs
	/// <summary>
	/// Perform event arguments Wraps
	/// </summary>
	public class ActionAvailableEventArgs : CancelEventArgs
	{
		public ActionAvailableEventArgs()
			: base()
		{
		}

		public ActionAvailableEventArgs(DataRow dr,
										DataColumn dc,
										TaskSession session) : this()
		{
			_Row = dr;
			_Column = dc;
			_taskSession = session;
		}


		#region SelectedDataRow
		private DataRow _Row;

		public DataRow SelectedRow
		{
			get
			{
				return _Row;
			}
			set
			{
				_Row = value;
			}
		}
		#endregion


		#region SelectedColumn
		private DataColumn _Column;

		public DataColumn SelectedColumn
		{
			get
			{
				return _Column;
			}
			set
			{
				_Column = value;
			}
		}
		#endregion


		#region TaskSession
		private TaskSession _taskSession;

		public TaskSession TaskSession
		{
			get
			{
				return _taskSession;
			}
			set
			{
				_taskSession = value;
			}
		}
		#endregion
	}
	#endregion


	#region ReferenceCountChangeEventArgs
	public class ReferenceCountChangeEventArgs : EventArgs
	{
		#region Constructor
		public ReferenceCountChangeEventArgs(IAction action, ReferenceCountType type)
			: base()
		{
			_eType = type;
			_action = action;
		}
		#endregion
		#region Properties
		#region ReferenceCountType
		/// <summary>
		/// Read-only after construction, as is ActionReference.
		/// </summary>
		private ReferenceCountType _eType;

		/// <summary>
		/// Whether the action was referenced or released
		/// </summary>
		public ReferenceCountType ReferenceCountFlag
		{
			get
			{
				return _eType;
			}
		}
		#endregion

		#region ActionReference
		private IAction _action;

		public IAction ActionReference
		{
			get
			{
				return _action;
			}
		}
		#endregion
		#endregion
	}
	#endregion


	#region ActionCategories
	/// <summary>
	/// Enumeration that describes types of grouping actions.
	/// </summary>
	public enum ActionCategories
	{
		DataManipulation,
		Reporting,
		MoreActions,
		Custom
	}
	#endregion
}
