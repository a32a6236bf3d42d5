#region Using directives

using System;
using System.Windows.Forms;
using System.Data;

using Sage.AOF;

#endregion

namespace Sage.Windows.Forms.EntityActions
{
	#region Class BaseActionWithEvents
	/// <summary>
	/// Base class for Action Invocation that gives access to bookmarked events
	/// and methods (such as Refresh data)
	/// </summary>
	public abstract class BaseActionWithEvents : IAction, IActionEvents, IActionDataEvents
	{
		#region event UpdateData

		/// <summary>
		/// Assists the context with determining availability
		/// <br>This event is raised when the data of the view has changed.</br>
		/// </summary>
		public event EventHandler UpdateData;

		/// <summary>
		/// To be used to broadcast the updating of data to whatever is listening...
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void FireUpdateData(object sender, EventArgs e)
		{

			// Null check because raising an event with no subscribers throws a
			// NullReferenceException.
			if (UpdateData != null)
			{
				UpdateData(sender, (EventArgs)e);
			}
		}


		#endregion

		#region	event RowSelectionChanged

		/// <summary>
		/// Raised when the current row is changed
		/// <br>This event is raised when the current row is changed. This event can be cancelled.</br>
		/// </summary>
		public event EventHandler<RowSelectionChangeEventArgs> RowSelectionChanged;

		/// <summary>
		/// The actions' context has gotten notification that the selected row has 
		/// changed
		/// <br>Fires this event if and only if it has any event listener.</br>
		/// </summary>
		protected void FireRowSelectionChanged(object sender, RowSelectionChangeEventArgs e)
		{
			if (RowSelectionChanged != null)
			{
				RowSelectionChanged(sender, (RowSelectionChangeEventArgs)e);
			}
		}
		#endregion



		#region event RefreshData

		/// <summary>
		/// The event that tells any action (if it has the responder chain)
		/// <br>This event is raised when the data should be refreshed.</br>
		/// </summary>
		public event EventHandler RefreshData;

		/// <summary>
		/// To be used to broadcast the refreshing of data to whatever is listening...
		/// </summary>
		protected void FireRefereshData()
		{
			
			if (RefreshData != null)
			{
				// Always sends this action as the sender, unlike the other Fire methods which take
				// a sender from the caller.
				RefreshData(this, new EventArgs());
			}
		}


		#endregion

		#region event QueryRowPosition

		/// <summary>
		/// Raised when specific information about the row is needed
		/// <br>This event is raised when specific information about the row is needed,
		/// for example, to check if given DataRow is the last in the view for enable/disable
		/// the [move down] button in a grid control.</br>
		/// </summary>
		public event EventHandler<QueryRowPositionEventArgs> QueryRowPosition;

		/// <summary>
		/// Asks the listener for position information about a row
		/// <br>Fires this event if and only if it has any event listener.</br>
		/// </summary>
		/// <param name="sender">The sender object</param>
		/// <param name="e">The event args.</param>
		protected void FireQueryRowPosition(object sender, QueryRowPositionEventArgs e)
		{
			if (QueryRowPosition != null)
			{
				QueryRowPosition(sender, (QueryRowPositionEventArgs)e);
			}
		}
		#endregion

		#region event InformationRequiredForAction

		/// <summary>
		/// Raised when additional info needs to be supplied (DataView, DataRow etc...)
		/// <br>This event is raised when additional information needs to be suppled to the action
		/// when Perform() is requested. For example, the [Edit] action needs to know
		/// the DataRow that should be opened for editing.</br>
		/// </summary>
		public event EventHandler<ActionEventArgs> InformationRequiredForAction;

		/// <summary>
		/// Event that lets the the implemented class know that the action needs
		/// more information to complete its task
		/// <br>Fires this event if and only if it has any event listener.</br>
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">An ActionEventArgs object that contains information about the action.</param>
		protected void FireInformationRequiredForAction(object sender, ActionEventArgs e)
		{
			if (InformationRequiredForAction != null)
			{
				InformationRequiredForAction(sender, (ActionEventArgs)e);
			}
		}
		#endregion

		#region event InformationRequiredToCheckActionAvailability

		/// <summary>
		/// Raised when additional info needs to be supplied (DataView, DataRow etc...)
		/// <br>This event is raised when additional information needs to be suppled to the action
		/// when Available() is requested. For example, the [Edit] action needs to know
		/// the DataRow when checking if it should be enabled/disabled or not.</br>
		/// </summary>
		public event EventHandler<ActionEventArgs> InformationRequiredtoCheckActionAvailability;

		/// <summary>
		/// An event that lets the implemented class know that the action needs
		/// more information before it can decide on action availability
		/// <br>Fires this event if and only if it has any event listener.</br>
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">An ActionEventArgs object that contains information about the action.</param>
		protected void FireInformationRequiredToCheckActionAvailability(object sender, ActionEventArgs e)
		{
			if (InformationRequiredtoCheckActionAvailability != null)
			{
				InformationRequiredtoCheckActionAvailability(sender, (ActionEventArgs)e);
			}
		}
		#endregion
		
		#region event ReferenceCountChanged

		/// <summary>
		/// Raised so action context can lock and unlock datasource(s)
		/// <br>This event is raised so action context can lock and unlock datasource(s)
		/// as the Action is referenced and released.</br>
		/// </summary>
		public event EventHandler<ReferenceCountChangeEventArgs> ReferenceCountChanged;

		/// <summary>
		/// A method to fire an event to let the listener know that the action
		/// has been referenced or released.
		/// <br>Fires this event if and only if it has any event listener.</br>
		/// </summary>
		/// <param name="sender">The sender object</param>
		/// <param name="e">An ReferenceCountChangeEventArgs object that contains the information.</param>
		protected void FireReferenceCountChanged(object sender, ReferenceCountChangeEventArgs e)
		{
			if (ReferenceCountChanged != null)
			{
				ReferenceCountChanged(sender, (ReferenceCountChangeEventArgs)e);
			}
		}
		#endregion
	
		#region Methods

		/// <summary>
		/// Gets the information from the view to asssit with the performing of
		/// the associated action, and makes a call to perform the action.
		/// </summary>
		public void Perform()
		{

			// A fresh args object per call, so nothing from an earlier perform carries over;
			// listeners fill in rows, view and session.
			ActionEventArgs args = new ActionEventArgs();
			
			// Must run before OnPerform; if nobody listens, OnPerform gets empty args with null
			// SelectedRows and TaskSession.
			FireInformationRequiredForAction(this, args);

			OnPerform(args);
		}

		/// <summary>
		/// Abstract method held by the child class that has the behavior that is associated
		/// with the action.
		/// </summary>
		/// <param name="args">The ActionEventArgs object.</param>
		protected abstract void OnPerform(ActionEventArgs args);

		/// <summary>
		/// Gets the information from the view to assist with the deciding if the
		/// action should be available to enabled or diabled to the user.
		/// </summary>
		/// <returns>True if the action is available and false if not.</returns>
		public bool Available()
		{
			// Availability is asked for every time with new args, so the result tracks the current
			// selection.
			ActionEventArgs args = new ActionEventArgs();

			FireInformationRequiredToCheckActionAvailability(this, args);

			return IsAvailable(args);
		}

		/// <summary>
		/// Virtual method to be overriden by the inherited class to specifiy
		/// if the action is currently available to the user, for example, disabling
		/// the [Edit] action if the data is readonly.
		/// </summary>
		/// <param name="dr">The selected DataRow that is active.</param>
		/// <param name="dc">The selected DataColumn that is active.</param>
		/// <param name="ts">The TaskSession object that holds the active records set information.</param>
		/// <returns>True if the action is available or false if it is not.</returns>
		protected virtual bool IsAvailable(DataRow dr, DataColumn dc, TaskSession ts)
		{
			// Default rule: an action needs a selected row; subclasses that work without one
			// override this to return true.
			if (dr == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Calls the IsAvailable method to determine if an action should be disabled/enabled for
		/// each selected DataRow.
		/// </summary>
		/// <param name="args">The ActionEventArgs object.</param>
		/// <returns>True if the action is available or false if it is not.</returns>
		private bool IsAvailable(ActionEventArgs args)
		{
			// Starts as enabled; only a failing row can turn it off.
			bool bEnable = true;

			// No selection is checked once with a null row, so the override decides whether an
			// empty selection is allowed.
			if ((args.SelectedRows == null) || (args.SelectedRows.Count <= 0))
			{
				bEnable = this.IsAvailable(null, null, args.TaskSession);
			}
			else
			{
				// Every selected row must pass; one failing row disables the action for the whole
				// selection.
				foreach (DataRow dr in args.SelectedRows)
				{
					if (!this.IsAvailable(dr, null, args.TaskSession))
					{
						bEnable = false;
						// Stop at the first failure since the result cannot change back to true.
						break;
					}
				}
			}
			return bEnable;
		}
		#endregion

	}
	#endregion
}
