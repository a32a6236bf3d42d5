using System;

using Sage.Business.AOF;

namespace Sage.Windows.Forms.EntityActions
{
    /// <summary>
    /// Describes the display method type that the control should hook to and contains.
    /// </summary>
    public enum DisplayMethodType
    {
        /// <summary>
        /// The control will display action on the controls surface.
        /// </summary>
        Control,
        /// <summary>
        /// The control will not display action on the controls surface.
        /// </summary>
        ContextMenu,
        /// <summary>
        /// The control will display action on the controls menu.
        /// </summary>
        Menu,
        /// <summary>
        /// The names the data-maintenance control (056) gives the control's surface, its toolbar.
        /// </summary>
        ToolStrip = Control,
        ToolStripButton = Control
    }

    /// <summary>
    /// Generic interface that describes the basic information an action needs.
    /// </summary>
    public interface IAction
    {
        /// <summary>
        /// Perform the action.
        /// </summary>
        void Perform();

        /// <summary>
        /// Determine if the action is avaialbe.
        /// </summary>
        /// <returns>A bool value indicating if the action is available.</returns>
        bool Available();
    }

    /// <summary>
    /// Inteface that describes the events that an action might react to.
    /// </summary>
    public interface IActionDataEvents
    {
        /// <summary>
        /// This event happens after a row change.  It's handlers should provide information about the row that had focus.
        /// </summary>
        event EventHandler<RowSelectionChangeEventArgs> RowSelectionChanged;

        /// <summary>
        /// This event happens as the binding detects that a row change is about to occure.
        /// </summary>
        event EventHandler<QueryRowPositionEventArgs> QueryRowPosition;

        /// <summary>
        /// This event happens when a data refresh is about to occur.
        /// </summary>
        event EventHandler RefreshData;
    }

    /// <summary>
    /// Interface that describes the events associated with an action.
    /// </summary>
    public interface IActionEvents
    {
        /// <summary>
        /// The event informs the environment that the data associated with the data binding source should be updated/saved.
        /// </summary>
        event EventHandler UpdateData;

        /// <summary>
        /// The event informs the event handler that it should provide informaiton required for an action.
        /// </summary>
        event EventHandler<ActionEventArgs> InformationRequiredForAction;

        /// <summary>
        /// The event informs the event handler that it should provide informaiton required for an action's
        /// availability.  The handler must fill in the result member.
        /// </summary>
        event EventHandler<ActionEventArgs> InformationRequiredtoCheckActionAvailability;

        /// <summary>
        /// The event informs the event handler that it should control the display state of the action.
        /// </summary>
        event EventHandler<ReferenceCountChangeEventArgs> ReferenceCountChanged;
    }

    /// <summary>
    /// Interface that describes events associated with a delete action.
    /// </summary>
    public interface IDeleteEvents
    {
        /// <summary>
        /// The event informs the event handler that it should give the user a chance to confirm the delete.
        /// </summary>
        event EventHandler<ConfirmMessageEventArgs> ConfirmDelete;
    }

    /// <summary>
    /// Interface that describes the behavior of an action that should be handled by drill down down stream.
    /// </summary>
    public interface INotifyDrillDownAction
    {
        /// <summary>
        /// The event informs the event handler that it should perform the drill down stream.
        /// </summary>
        event EventHandler DrillDownActionInvoked;
    }

    /// <summary>
    /// Indicates how the reference count should be changed on a reference count change event.
    /// </summary>
    public enum ReferenceCountType
    {
        /// <summary>
        /// Increase the reference count.
        /// </summary>
        Increase,
        /// <summary>
        /// Decrase the referecen count.
        /// </summary>
        Decrease
    }
}
