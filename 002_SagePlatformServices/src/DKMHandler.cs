/*
 * Reads a .dkm text file given as the first argument, takes its DESKTOPID and FILEPATH entries,
 * and opens the estimate file they name. Once ValidateEstimate accepts the path, the estimate is
 * launched in one of two ways: an EXECUTE_TASK message goes to the desktop instance with that id,
 * or, when no id is given, peWinExt.exe is started directly. Main then polls for a PrecisionFrame
 * window and, if one appears, asks the shell to open the file. Failures go through ShowError and
 * end the run.
 */
using Sage.Diagnostics;
using Sage.Messaging;
using Sage.PlatformServices;
using Sage.UI;
using Sage.UI.AppShell;
using Sage.UI.WindowsAPI;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;

namespace Sage.PlatformServices {
  internal class DKMHandler {
    [DllImport("user32.dll", EntryPoint = "FindWindow")]
    internal static extern int FindWindowWin32(string className, string windowName);

    [DllImport("Shell32.dll", EntryPoint = "ShellExecute")]
    private static extern IntPtr ShellExecute(
      IntPtr hwnd,
      string lpOperation,
      string lpFile,
      string lpParameter,
      string lpDirectory,
      int nShowCmd);

    /// <summary>
    /// Gives each EXECUTE_TASK message a fresh GUID string as its task ID.
    /// </summary>
    private static string getTaskId() {
      return Guid.NewGuid().ToString();
    }

    /// <summary>
    /// FindWindow returns 0 when no top-level window has the PrecisionFrame class, so any other
    /// value counts as running.
    /// </summary>
    private static bool IsEstimatingRunning() {
      return DKMHandler.FindWindowWin32("PrecisionFrame", null) != 0;
    }

    [STAThread]
    private static void Main(string[] args) {
      if (args.Length == 0) {
        MessageBox.Show("usage: DKMHandler.exe <file>.dkm");
      } else {
        FileInfo fileInfo = new FileInfo(args[0]);
        StreamReader streamReader = null;
        try {
          streamReader = fileInfo.OpenText();
        } catch (Exception ex) {
          string message = string.Format("Fail to open DKM file {0}: {1}.", args[0], ex.Message);
          DKMHandler.ShowError(message);
          return;
        }
        string desktopId = "";
        string filePath = "";
        string line;
        // Keys are trimmed and upper-cased before matching, so "desktopId = 3" matches. A key
        // repeated later overwrites the earlier value, and other keys are ignored.
        while ((line = streamReader.ReadLine()) != null) {
          string[] nameAndValue = line.Split('=');
          if (nameAndValue.Length == 0) {
            string error = string.Format("Invalid DKM file {0}.", args[0]);
            DKMHandler.ShowError(error);
            return;
          }
          string name = nameAndValue[0].Trim().ToUpper();
          if (name.Equals("DESKTOPID")) {
            desktopId = nameAndValue[1].Trim();
          } else if (name.Equals("FILEPATH")) {
            filePath = nameAndValue[1].Trim();
          }
        }
        streamReader.Close();
        // ValidateEstimate shows its own error, so a false result just ends Main.
        if (DKMHandler.ValidateEstimate(filePath)) {
          if (desktopId.Length > 0) {
            AppShellInstanceProxy appShellInstanceProxy = new AppShellInstanceProxy();
            try {
              appShellInstanceProxy.Connect(desktopId);
            } catch (ApplicationException ex) {
              string message = string.Format("Fail to connect to Desktop instance {0}: {1}", desktopId, ex.Message);
              DKMHandler.ShowError(message);
              return;
            }
            // The file path is XML-escaped because it is placed inside the Arguments attribute.
            string extendedXml = "<TaskElement ActivationType=\"DOT_NET\" Assembly=\"tsDesktopTasks\"\n Type=\"Sage.ApplicationServices.UI.Desktop.NoChainTask\">\n<TaskInfo ID=\"" + DKMHandler.getTaskId() + "\" ShortName=\" Estimate\"   Application=\"tspath://estimating/pewinext.exe\"   Arguments=\"" + SecurityElement.Escape(filePath) + "\" LongName=\"Estimate\"/>\n</TaskElement>";
            MessageTypeDescriptor xml = new MessageTypeDescriptor("EXECUTE_TASK");
            xml.ExtendedXml = extendedXml;
            appShellInstanceProxy.SendShellMessage(xml.Xml, null);
          } else {
            Process process = new Process();
            process.StartInfo = new ProcessStartInfo("peWinExt.exe");
            // Quoting keeps a path with spaces as one argument.
            process.StartInfo.Arguments = " \"" + filePath + "\"";
            process.Start();
            process.WaitForInputIdle();
          }
          bool running = false;
          short attempts = 0;
          // Each pass checks first and then sleeps for a number of seconds equal to the attempt
          // count (1, 2, … 6 s). That gives at most six checks, the last after 15 seconds of
          // waiting.
          do {
            running = DKMHandler.IsEstimatingRunning();
            ++attempts;
            Thread.Sleep(attempts * 1000);
          } while (!running && attempts < 6);
          if (!running) {
            string error = "Fail to launch estimate process, check estimate installation.";
            DKMHandler.ShowError(error);
          } else
            DKMHandler.ShellExecute(IntPtr.Zero, "open", "\"" + filePath + "\"", null, null, Win32Const.SW_SHOW);
        }
      }
    }

    protected static bool ValidateEstimate(string estimate) {
      bool valid = true;
      string error = "";
      estimate = estimate.Trim();
      // Only the first failing check is reported: empty path, then extension, then existence. The
      // extension is compared through ToUpper, so .pee and .PEE both pass. In the not-found
      // message doubled backslashes are shown single, so C:\\est\\a.pee appears as C:\est\a.pee.
      if (estimate.Length <= 0)
        error = "Estimate file path is not defined for the link on report design.";
      else if (!estimate.ToUpper().EndsWith(".PEE"))
        error = string.Format("File {0} is not an estimate file.The extension should be .pee", estimate);
      else if (!File.Exists(estimate))
        error = string.Format("File not found: {0}", estimate.Replace("\\\\", "\\"));
      if (error.Length > 0) {
        DKMHandler.ShowError(error);
        valid = false;
      }
      return valid;
    }

    /// <summary>
    /// The error is written to the event log under the DKMHandler source before the blocking
    /// message box is shown.
    /// </summary>
    protected static void ShowError(string error) {
      EventLogger.WriteMessage("DKMHandler", error, MessageType.Error);
      MessageBox.Show(error, "Sage Solvinor Office Desktop");
    }
  }
}
