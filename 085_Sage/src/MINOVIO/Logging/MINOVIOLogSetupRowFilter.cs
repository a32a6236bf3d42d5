/*
 * When application PJ is not installed, drops the first row matched by a filter built from the
 * LTID column and 5.
 */
using System.Data;
using System.Globalization;
using Sage.Business.AOF;
using Sage.MINOVIO.ApplicationAccessor;
using Sage.MINOVIO.Logging.Internal;

namespace Sage.MINOVIO.Logging {
	public class MinovioLogSetupRowFilter: EntityRulesAgent {
		protected override void OnActivate() {
			if (ApplicationAccessor.ApplicationAccessor.IsApplicationInstalled("PJ") == false) {
				var filter = string.Format(CultureInfo.InvariantCulture, Constants.QueryFormat2, "LTID", 5);
				DataRow[] foundRows = dataTable.Select(filter);
				if (foundRows.Length != 0) {
					dataTable.Rows.Remove(foundRows[0]);
				}
				// AcceptChanges runs even when no row matched, committing any pending changes in
				// the table.
				dataTable.AcceptChanges();
			}
		}
	}
}
