using System;
using System.Collections.Generic;

namespace Sage.Business.Reporting.Events
{
    /// <summary>
    /// EventArgs for SelectItemEventHandler
    /// </summary>
    public class SelectItemEventHandlerArgs : EventArgs
    {
        /// <summary>
        /// Says which list ItemIndex points into, since the same index could name an item in either
        /// list.
        /// </summary>
        public enum ListType
        {
            Source,
            Destination,
        }

        /// <summary>
        /// Gets or sets the list.
        /// </summary>
        /// <value>The list.</value>
        public ListType List { get; set; }

        /// <summary>
        /// Gets or sets the index of the item.
        /// </summary>
        /// <value>The index of the item.</value>
        public int ItemIndex { get; set; }
    }
    /// <summary>
    /// Handler for SelectItem
    /// </summary>
    public delegate void SelectItemEventHandler(object sender, SelectItemEventHandlerArgs args);
}
