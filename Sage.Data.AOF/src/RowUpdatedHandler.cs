/*
 * Delegate for the RowUpdated event of ISupportUpdateNotification.
 */
using System.Data.Common;

namespace Sage.Data.AOF
{
	public delegate void RowUpdatedHandler(object sender, RowUpdatedEventArgs e);
}
