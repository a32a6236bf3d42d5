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

    private static string getTaskId() {
      return Guid.NewGuid().ToString();
    }

    private static bool IsEstimatingRunning() {
      return DKMHandler.FindWindowWin32("PrecisionFrame", (string)null) != 0;
    }

    [STAThread]
    private static void Main(string[] args) {
      if (args.Length == 0) {
        int num = (int)MessageBox.Show("usage: DKMHandler.exe <file>.dkm");
      } else {
        FileInfo fileInfo = new FileInfo(args[0]);
        StreamReader streamReader = (StreamReader)null;
        try {
          streamReader = fileInfo.OpenText();
        } catch (Exception ex) {
          string message = string.Format("Fail to open DKM file {0}: {1}.", (object)args[0], (object)ex.Message);
          DKMHandler.ShowError(message);
          return;
        }
        string str1 = "";
        string str2 = "";
        string str3;
        while ((str3 = streamReader.ReadLine()) != null) {
          string[] strArray = str3.Split('=');
          if (strArray.Length == 0) {
            string error = string.Format("Invalid DKM file {0}.", (object)args[0]);
            DKMHandler.ShowError(error);
            return;
          }
          string str4 = strArray[0].Trim().ToUpper();
          if (str4.Equals("DESKTOPID")) {
            str1 = strArray[1].Trim();
          } else if (str4.Equals("FILEPATH")) {
            str2 = strArray[1].Trim();
          }
        }
        streamReader.Close();
        if (DKMHandler.ValidateEstimate(str2)) {
          if (str1.Length > 0) {
            AppShellInstanceProxy appShellInstanceProxy = new AppShellInstanceProxy();
            try {
              appShellInstanceProxy.Connect(str1);
            } catch (ApplicationException ex) {
              string message = string.Format("Fail to connect to Desktop instance {0}: {1}", (object)str1, (object)ex.Message);
              DKMHandler.ShowError(message);
              return;
            }
            string extendedXml = "<TaskElement ActivationType=\"DOT_NET\" Assembly=\"tsDesktopTasks\"\n Type=\"Sage.ApplicationServices.UI.Desktop.NoChainTask\">\n<TaskInfo ID=\"" + DKMHandler.getTaskId() + "\" ShortName=\" Estimate\"   Application=\"tspath://estimating/pewinext.exe\"   Arguments=\"" + SecurityElement.Escape(str2) + "\" LongName=\"Estimate\"/>\n</TaskElement>";
            MessageTypeDescriptor xml = new MessageTypeDescriptor("EXECUTE_TASK");
            xml.ExtendedXml = extendedXml;
            appShellInstanceProxy.SendShellMessage(xml.Xml, (object)null);
          } else {
            Process process = new Process();
            process.StartInfo = new ProcessStartInfo("peWinExt.exe");
            process.StartInfo.Arguments = " \"" + str2 + "\"";
            process.Start();
            process.WaitForInputIdle();
          }
          bool flag = false;
          short num = 0;
          int millisecondsTimeout;
          do {
            flag = DKMHandler.IsEstimatingRunning();
            ++num;
            millisecondsTimeout = (int)num * 1000;
            Thread.Sleep(millisecondsTimeout);
          } while (!flag && (int)num < 6);
          if (!flag) {
            string error = "Fail to launch estimate process, check estimate installation.";
            DKMHandler.ShowError(error);
          } else
            DKMHandler.ShellExecute(IntPtr.Zero, "open", "\"" + str2 + "\"", (string)null, (string)null, Win32Const.SW_SHOW);
        }
      }
    }

    protected static bool ValidateEstimate(string estimate) {
      bool flag = true;
      string error = "";
      estimate = estimate.Trim();
      if (estimate.Length <= 0)
        error = "Estimate file path is not defined for the link on report design.";
      else if (!estimate.ToUpper().EndsWith(".PEE"))
        error = string.Format("File {0} is not an estimate file.The extension should be .pee", (object)estimate);
      else if (!File.Exists(estimate))
        error = string.Format("File not found: {0}", (object)estimate.Replace("\\\\", "\\"));
      if (error.Length > 0) {
        DKMHandler.ShowError(error);
        flag = false;
      }
      return flag;
    }

    protected static void ShowError(string error) {
      EventLogger.WriteMessage("DKMHandler", error, MessageType.Error);
      int num = (int)MessageBox.Show(error, "Sage Solvinor Office Desktop");
    }
  }
}
