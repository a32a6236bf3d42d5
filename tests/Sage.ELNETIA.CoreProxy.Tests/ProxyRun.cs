using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Sage.ELNETIA.CoreProxy.Reporting;
using Sage.ELNETIA.DataContracts.Reporting;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Tests
{
	/// <summary>
	/// "run &lt;report&gt; &lt;pdf&gt;": starts the proxy's Main with this process's parent as client, waits for its ready
	/// event, then, through the service contracts: loads the report, sets its parameter, exports it to the PDF,
	/// opens it in a print preview and closes the preview with KillProxyOnClose, which ends this process.
	/// </summary>
	public static class ProxyRun
	{
		public static int Main(string[] arguments)
		{
			Assembly proxy = typeof(IReportService).Assembly;
			Thread main = new Thread(() => proxy.EntryPoint.Invoke(null, new object[] { new[] { "1" } }));
			main.SetApartmentState(ApartmentState.STA);
			main.IsBackground = true;
			main.Start();

			using (EventWaitHandle ready = new EventWaitHandle(false, EventResetMode.AutoReset, "Sage.ELNETIA.CoreProxy.Initialized." + Process.GetCurrentProcess().Id))
			{
				if (!ready.WaitOne(30000))
					return 1;
			}
			Console.WriteLine("ready");
			// The proxy sets its ready event just before it shows its message window; previews need that window.
			// Mono reports every process as not interactive, so there Main takes its service branch and shows no
			// message window: it is shown here as Main's interactive branch does.
			if (!Environment.UserInteractive)
			{
				Thread window = new Thread(() => ((Form)Activator.CreateInstance(proxy.GetType("Sage.ELNETIA.CoreProxy.MessagingForm"), true)).ShowDialog());
				window.SetApartmentState(ApartmentState.STA);
				window.IsBackground = true;
				window.Start();
			}
			PropertyInfo messageWindow = proxy.GetType("Sage.ELNETIA.CoreProxy.MessagingForm").GetProperty("WindowHandle");
			while ((IntPtr)messageWindow.GetValue(null) == IntPtr.Zero)
				Thread.Sleep(100);

			IReportService reports = Service<IReportService>(proxy, "ReportService");
			string report = Guid.NewGuid().ToString();
			reports.Load(report, arguments[1]);
			string parameter = reports.GetParameterFieldDefinitions(report).Single();
			Service<IParameterFieldDefinitionService>(proxy, "ParameterFieldDefinitionService").SetCurrentValue(parameter, new InternalParameterValue("2024"));
			IExportOptionsService exportOptions = Service<IExportOptionsService>(proxy, "ExportOptionsService");
			string options = reports.GetExportOptions(report);
			exportOptions.SetDestinationType(options, ExportDestinationType.Disk);
			exportOptions.SetFormatType(options, ExportFormatType.PortableDocFormat);
			exportOptions.SetDiskFileName(options, arguments[2]);
			reports.Export(report, false, 0, 0);
			Console.WriteLine("exported");

			IReportFormService forms = Service<IReportFormService>(proxy, "ReportFormService");
			string preview = Guid.NewGuid().ToString();
			forms.SetReport(preview, report);
			Form form = (Form)Control.FromHandle(forms.GetWindowHandle(preview));
			Console.WriteLine((string)form.Invoke(new Func<string>(() => form.Text)));

			forms.SetKillProxyOnClose(preview, true);
			forms.Close(preview);
			Console.WriteLine("closed");
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		private static T Service<T>(Assembly proxy, string name)
		{
			return (T)Activator.CreateInstance(proxy.GetType("Sage.ELNETIA.CoreProxy.Reporting." + name), true);
		}

	}
}
