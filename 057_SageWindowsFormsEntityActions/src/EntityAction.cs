#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.ObjectModel;

#endregion

namespace Sage.Windows.Forms.EntityActions
{
	#region EntityAction
	/// <summary>
	/// The EntityAction object that is handed to the ActionContext
	/// for the data "framework" to work with...  Not the exact invokable
	/// object but the "package"/object containing the worker object
	/// </summary>
	public class EntityAction
	{

		#region		Action
		private IAction _Action;

		/// <summary>
		/// The action to be returned for the toolbar, context menu etc...
		/// </summary>
		public IAction Action
		{
			get
			{
				return _Action;
			}
			set
			{
				_Action = value;
			}
		}
		#endregion

		#region		EntityActionId

		/// <summary>
		/// Filled from the EntityActionId column of the action's metadata row.
		/// </summary>
		private long _earEntityActionId;

		/// <summary>
		/// The identifier of the entity action
		/// </summary>
		public long EAREntityActionId
		{
			get
			{
				return _earEntityActionId;
			}
			set
			{
				_earEntityActionId = value;
			}
		}
		#endregion

		#region		ActionDisplayProperties

		/// <summary>
		/// Reader gives one entry per display method row; may be an empty list, never null when
		/// built by the reader.
		/// </summary>
		private List<ActionDisplayProperty> _ActionDisplayProperties;

		/// <summary>
		/// The properties for the actions (display text, tooltip, shortcut keys (if any) etc...)
		/// </summary>
		public List<ActionDisplayProperty> ActionDisplayProperties
		{
			get
			{
				return _ActionDisplayProperties;
			}
			set
			{
				_ActionDisplayProperties = value;
			}
		}
		#endregion

		#region DefaultAction

		/// <summary>
		/// Specifies if the action should be invoked by double click (or return key)
		/// When empty, the row detail action--if defined-- is done by default
		/// </summary>
		private bool _DefaultAction;

		public bool DefaultAction
		{
			get
			{
				return _DefaultAction;
			}
			set
			{
				_DefaultAction = value;
			}
		}
		#endregion

		#region MultipleSelection

		/// <summary>
		/// Allows or denies the ability of the action to do work on multiple selections
		/// on the data view
		/// </summary>
		private bool _MultipleSelection;

		public bool MultipleSelection
		{
			get
			{
				return _MultipleSelection;
			}
			set
			{
				_MultipleSelection = value;
			}
		}
		#endregion


		#region SelectionRequired

		/// <summary>
		/// Indicates whether the selection is required
		/// </summary>
		private bool _SelectionRequired = true;
		/// <summary>
		/// Gets or sets a value indicating whether the selection is required.
		/// </summary>
		/// <value>
		///     <c>true</c> if the selection is required; otherwise, <c>false</c>.
		/// </value>
		public bool SelectionRequired
		{
			get
			{
				return _SelectionRequired;
			}
			set
			{
				_SelectionRequired = value;
			}
		}
		#endregion


		#region ColumnInvocationMethod

		/// <summary>
		/// Contains the logic that determines what column invocation method should
		/// be used.
		/// </summary>
		private Collection<string> _ColumnInvocationMethod;

		/// <summary>
		/// Contains the logic that determines what column invocation method should
		/// be used.
		/// </summary>
		public Collection<string> EntityActionColumns
		{
			get
			{
				// Column names the action works with, in the order the metadata rows were
				// returned.
				return _ColumnInvocationMethod;
			}
			set
			{
				_ColumnInvocationMethod = value;
			}
		}
		#endregion

	}
	#endregion
}
