/*
 * Holds a read-only snapshot of progress for a move step: the action, which item is being handled
 * out of how many, and the time taken. Every value is fixed at construction and exposed only
 * through getters.
 */
using System;

namespace Sage.Business.ELNETIA
{
    public sealed class ProgressUpdateEventArgs : EventArgs
    {
        private int _itemBeingProcessed = 0;
        private int _totalNumberOfItems = 0;
        private MoveAction _action;

        private System.TimeSpan _processTime = new TimeSpan(0);

        public ProgressUpdateEventArgs(MoveAction action, int itemBeingProcessed, int totalNumberOfItems, TimeSpan processTime)
        {
            _action = action;
            _itemBeingProcessed = itemBeingProcessed;
            _totalNumberOfItems = totalNumberOfItems;
            _processTime = processTime;
        }

        /// <summary>
        /// This constructor takes only the action. The item counts and the process time stay at
        /// zero.
        /// </summary>
        public ProgressUpdateEventArgs(MoveAction action)
        {
            _itemBeingProcessed = 0;
            _totalNumberOfItems = 0;
            _processTime = new TimeSpan(0);
            _action = action;
        }

        public MoveAction MoveAction
        {
            get { return _action; }
        }

        public int ItemBeingProcessed
        {
            get { return _itemBeingProcessed; }
        }

        public int TotalNumberOfItems
        {
            get { return _totalNumberOfItems; }
        }

        public TimeSpan ProcessTime
        {
            get { return _processTime; }
        }
    }
}
