/*
 * Static helpers send errors and warnings to the trace output and the event log. LogAndThrow
 * records the message with its stack trace and then rethrows the exception. LogAndDisplay logs a
 * warning and also shows it in a warning dialog.
 */
using System;
using System.Windows.Forms;
using Sage.Diagnostics;

namespace Sage.ApplicationServices.UI.Desktop
{
	internal class Thrower
	{
		internal static void LogAndThrow(SystemException e)
		{
			ErrorTrace.WriteLine(null,"LogAndThrow where error = {0}",e.Message.ToString());

			string tempstr = string.Format("{0}\nStackTrace:\n{1}",e.Message,e.StackTrace);

			LogError(tempstr,"tsDesktopTasks");
			throw e;
		}

		internal static void LogAndDisplay(string warn, string caption)
		{
			WarningTrace.WriteLine(null,"LogAndDisplay where warning = {0}",warn.ToString());
			LogWarning(warn,caption);
			System.Windows.Forms.MessageBox.Show(warn,caption,System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		internal static void LogWarning(string warn, string caption)
		{
			WarningTrace.WriteLine(null,"LogWarning where warning = {0}",warn.ToString());
			// The caption is not used here; warnings are always written under the fixed source
			// name.
			EventLogger.WriteMessage("tsDesktopTasks",warn,MessageType.Warning);
		}

		internal static void LogError(string err, string caption)
		{
			ErrorTrace.WriteLine(null,"LogError where error = {0}",err.ToString());
			// Unlike LogWarning, this method uses the caption as the event log source.
			EventLogger.WriteMessage(caption,err,MessageType.Error);
		}
	}
}
