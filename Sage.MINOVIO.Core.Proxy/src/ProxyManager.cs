using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Sage.Configuration;

namespace Sage.MINOVIO.Core.Proxy
{
	/// <summary>
	/// One out-of-process report proxy (Sage.ELNETIA.CoreProxy.exe in the shared folder) of a client process: it
	/// starts the proxy with the client's process id, waits for the proxy's ready event and ends the proxy when
	/// disposed. The proxy process itself uses GlobalInstance to learn its ids, addresses and ready event.
	/// </summary>
	public class ProxyManager : IDisposable
	{
		private const string PROXY_PROGRAM = "tspath://shared/Sage.ELNETIA.CoreProxy.exe";

		/// <summary>How long a starting proxy has to set its ready event.</summary>
		private static readonly TimeSpan ProxyStartTimeout = TimeSpan.FromSeconds(30);

		private static readonly List<Process> _startedProxies = new List<Process>();
		private static readonly ProxyManager _globalInstance = new ProxyManager();

		private Process _proxyProcess;

		public ProxyManager()
		{
			ClientProcessID = Process.GetCurrentProcess().Id;
		}

		/// <summary>The process's own ProxyManager.</summary>
		public static ProxyManager GlobalInstance
		{
			get { return _globalInstance; }
		}

		public int ClientProcessID { get; set; }

		public int ProxyProcessID { get; set; }

		public ServiceInformation ServiceInformation
		{
			get { return new ServiceInformation(ProxyProcessID); }
		}

		/// <summary>The named event that the proxy sets once its services are open.</summary>
		public string ProxyProcessInitializedEventName
		{
			get { return "Sage.ELNETIA.CoreProxy.Initialized." + ProxyProcessID; }
		}

		/// <summary>
		/// Starts the proxy unless it is running, and waits for its ready event; false when the proxy doesn't get
		/// ready in time.
		/// </summary>
		public bool EnsureProxyRunning()
		{
			if (_proxyProcess != null && !_proxyProcess.HasExited)
				return true;

			Process process = Process.Start(new ProcessStartInfo(Paths.ResolveUrl(PROXY_PROGRAM), ClientProcessID.ToString()) { UseShellExecute = false });
			lock (_startedProxies)
				_startedProxies.Add(process);
			_proxyProcess = process;
			ProxyProcessID = process.Id;

			using (EventWaitHandle ready = new EventWaitHandle(false, EventResetMode.AutoReset, ProxyProcessInitializedEventName))
			{
				return ready.WaitOne(ProxyStartTimeout);
			}
		}

		/// <summary>Ends the proxy this manager started.</summary>
		public void Dispose()
		{
			if (_proxyProcess != null)
			{
				EndProxy(_proxyProcess, true);
				lock (_startedProxies)
					_startedProxies.Remove(_proxyProcess);
				_proxyProcess = null;
			}
		}

		/// <summary>Ends every proxy that this process started; waitForExit waits until each has exited.</summary>
		public static void ShutDownAllProxies(bool waitForExit)
		{
			lock (_startedProxies)
			{
				foreach (Process process in _startedProxies)
					EndProxy(process, waitForExit);
				_startedProxies.Clear();
			}
		}

		private static void EndProxy(Process process, bool waitForExit)
		{
			if (!process.HasExited)
			{
				process.Kill();
				if (waitForExit)
					process.WaitForExit();
			}
		}
	}
}
