/*
 * Implements quick logging by forwarding entry creation and log type selection checks straight to
 * tsxCore, returning its results unchanged.
 */
using Sage.GoldInterop;

namespace Sage.MINOVIO.Logging {
	public class QuickLogEntry : Sage.Logging.IQuickLogEntry {
		public string Log(string task, string message, string details, int logTypeId, int logSeverityId, string styleSheet) {
			return tsxCore.CreateLogEntry(task, message, details, logTypeId, logSeverityId, styleSheet);
		}

		public bool LogTypeSelected(int logTypeId) {
			return tsxCore.LogTypeSelected(logTypeId);
		}
	}
}
