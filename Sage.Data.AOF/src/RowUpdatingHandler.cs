/*
 * Delegate for the RowUpdating event of ISupportUpdateNotification.
 */
using System.Data.Common;

namespace Sage.Data.AOF
{
	public delegate void RowUpdatingHandler(object sender, RowUpdatingEventArgs e);
}
