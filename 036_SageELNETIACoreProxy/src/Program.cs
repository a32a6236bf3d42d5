/*
 * Starts the proxy process. It records the client's and its own process IDs in ProxyManager, then
 * opens sixteen WCF service hosts over named pipes, each at a URI taken from ProxyManager's
 * ServiceInformation. Once the hosts are open, it signals a named event and then keeps the process
 * alive. In an interactive session it does this by running a MessagingForm as a modal dialog;
 * otherwise it spins forever pumping messages. Any exception thrown inside the try block ends in a
 * message box, and Main then returns.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using Sage.ELNETIA.CoreProxy.Reporting;
using Sage.MINOVIO.Core;
using Sage.MINOVIO.Core.Proxy;
using Sage.MINOVIO.Core.Reporting;
namespace Sage.ELNETIA.CoreProxy
{
	#region Program Class

	internal static class Program
	{
		#region Private Static Properties

		private static ProxyManager ProxyManager
		{
			get
			{
				return (ProxyManager.GlobalInstance);
			}
		}

		private static ServiceInformation ServiceInformation
		{
			get
			{
				return (Program.ProxyManager.ServiceInformation);
			}
		}

		#endregion

		#region Public Main Entry

		[STAThread]
		private static void Main (string[] arguments)
		{
			// Check if a spawning process parameter is available
			if (arguments.GetLength(0) == 1)
			{
				// A single argument is taken as the client's process ID. int.Parse throws on
				// non-numeric text, and this happens before the try block, so no message box is
				// shown for it. Any other argument count leaves ClientProcessID untouched.
				Program.ProxyManager.ClientProcessID = int.Parse(arguments[0]);
			}

			Program.ProxyManager.ProxyProcessID = Process.GetCurrentProcess().Id;

			try
			{
				// Each host gets its own binding from CreateBinding. If any Open call throws,
				// later hosts are never created, and the hosts already open are not closed by this
				// method.
				ServiceHost serviceHost = new ServiceHost(typeof(DatabaseService));
				serviceHost.AddServiceEndpoint(typeof(IDatabaseService), Program.CreateBinding(), Program.ServiceInformation.DatabaseServiceURI);
				serviceHost.Open();
			
				ServiceHost serviceHost2 = new ServiceHost(typeof(DatabaseTableService));
				serviceHost2.AddServiceEndpoint(typeof(IDatabaseTableService), Program.CreateBinding(), Program.ServiceInformation.DatabaseTableServiceURI);
				serviceHost2.Open();
			
				ServiceHost serviceHost3 = new ServiceHost(typeof(ExportOptionsService));
				serviceHost3.AddServiceEndpoint(typeof(IExportOptionsService), Program.CreateBinding(), Program.ServiceInformation.ExportOptionsServiceURI);
				serviceHost3.Open();
			
				ServiceHost serviceHost4 = new ServiceHost(typeof(FormulaFieldDefinitionService));
				serviceHost4.AddServiceEndpoint(typeof(IFormulaFieldDefinitionService), Program.CreateBinding(), Program.ServiceInformation.FormulaFieldDefinitionServiceURI);
				serviceHost4.Open();
			
				ServiceHost serviceHost5 = new ServiceHost(typeof(ParameterFieldDefinitionService));
				serviceHost5.AddServiceEndpoint(typeof(IParameterFieldDefinitionService), Program.CreateBinding(), Program.ServiceInformation.ParameterFieldDefinitionServiceURI);
				serviceHost5.Open();
				
				ServiceHost serviceHost6 = new ServiceHost(typeof(ParameterValueService));
				serviceHost6.AddServiceEndpoint(typeof(IParameterValueService), Program.CreateBinding(), Program.ServiceInformation.ParameterValueServiceURI);
				serviceHost6.Open();
			
				ServiceHost serviceHost7 = new ServiceHost(typeof(ParameterDiscreteValueService));
				serviceHost7.AddServiceEndpoint(typeof(IParameterDiscreteValueService), Program.CreateBinding(), Program.ServiceInformation.ParameterDiscreteValueServiceURI);
				serviceHost7.Open();
			
				ServiceHost serviceHost8 = new ServiceHost(typeof(ParameterRangeValueService));
				serviceHost8.AddServiceEndpoint(typeof(IParameterRangeValueService), Program.CreateBinding(), Program.ServiceInformation.ParameterRangeValueServiceURI);
				serviceHost8.Open();
			
				ServiceHost serviceHost9 = new ServiceHost(typeof(ReportFormService));
				serviceHost9.AddServiceEndpoint(typeof(IReportFormService), Program.CreateBinding(), Program.ServiceInformation.ReportFormServiceURI);
				serviceHost9.Open();
			
				ServiceHost serviceHost10 = new ServiceHost(typeof(ReportObjectService));
				serviceHost10.AddServiceEndpoint(typeof(IReportObjectService), Program.CreateBinding(), Program.ServiceInformation.ReportObjectServiceURI);
				serviceHost10.Open();
			
				ServiceHost serviceHost11 = new ServiceHost(typeof(ReportService));
				serviceHost11.AddServiceEndpoint(typeof(IReportService), Program.CreateBinding(), Program.ServiceInformation.ReportServiceURI);
				serviceHost11.Open();
			
				ServiceHost serviceHost12 = new ServiceHost(typeof(SectionService));
				serviceHost12.AddServiceEndpoint(typeof(ISectionService), Program.CreateBinding(), Program.ServiceInformation.SectionServiceURI);
				serviceHost12.Open();
			
				ServiceHost serviceHost13 = new ServiceHost(typeof(SubreportObjectService));
				serviceHost13.AddServiceEndpoint(typeof(ISubreportObjectService), Program.CreateBinding(), Program.ServiceInformation.SubreportObjectServiceURI);
				serviceHost13.Open();
			
				ServiceHost serviceHost14 = new ServiceHost(typeof(ReportUserControlService));
				serviceHost14.AddServiceEndpoint(typeof(IReportUserControlService), Program.CreateBinding(), Program.ServiceInformation.ReportUserControlServiceURI);
				serviceHost14.Open();
				
				ServiceHost serviceHost15 = new ServiceHost(typeof(CrystalReportUpgraderService));
				serviceHost15.AddServiceEndpoint(typeof(ICrystalReportUpgraderService), Program.CreateBinding(), Program.ServiceInformation.CrystalReportUpgraderServiceURI);
				serviceHost15.Open();
				
				ServiceHost serviceHost16 = new ServiceHost(typeof(ProxyInformationService));
				serviceHost16.AddServiceEndpoint(typeof(IProxyInformationService), Program.CreateBinding(), Program.ServiceInformation.ProxyInformationServiceURI);
				serviceHost16.Open();
				
				// The event is set only after all sixteen hosts are open, so anything waiting on
				// this name sees every endpoint ready. It is auto-reset, so one waiter is released
				// per Set.
				EventWaitHandle ewhProxyProcessInitialized = new EventWaitHandle(false, EventResetMode.AutoReset, ProxyManager.ProxyProcessInitializedEventName);
				ewhProxyProcessInitialized.Set();

				if (Environment.UserInteractive == true)
				{
					using (MessagingForm mfForm = new MessagingForm())
					{
						// ShowDialog runs the message loop that MessagingForm's WndProc relies on,
						// and it blocks until the form closes. Only then are the hosts below
						// closed.
						mfForm.ShowDialog();
					}
				}
				else
				{
					// No MessagingForm is created in this branch, so WindowHandle keeps its
					// default and the loop never exits. The Close calls below are reached only
					// from the interactive branch.
					while (true)
					{
						Thread.Sleep(1000);
						
						System.Windows.Forms.Application.DoEvents();
					}
				}

				serviceHost.Close();
				serviceHost2.Close();
				serviceHost3.Close();
				serviceHost4.Close();
				serviceHost5.Close();
				serviceHost6.Close();
				serviceHost7.Close();
				serviceHost8.Close();
				serviceHost9.Close();
				serviceHost10.Close();
				serviceHost11.Close();
				serviceHost12.Close();
				serviceHost13.Close();
				serviceHost14.Close();
				serviceHost15.Close();
				serviceHost16.Close();
			}
			catch (Exception exception)
			{
				// Reports only the exception message. Main then returns, which ends the process.
				MessageBox.Show(string.Format("Error starting Sage.ELNETIA.CoreProxy:  {0}", exception.Message));
			}
		}

		#endregion
		#region Private Static Methods

		/// <summary>
		/// Returns a new named-pipe binding on every call, with every timeout set to
		/// TimeSpan.MaxValue and the message size and reader quotas set to int.MaxValue. Quotas not
		/// set here, such as MaxDepth, keep the XmlDictionaryReaderQuotas defaults.
		/// </summary>
		private static NetNamedPipeBinding CreateBinding()
		{
			// CreateNetNamedPipeBinding ...
			NetNamedPipeBinding netNamedPipeBinding = new NetNamedPipeBinding();

			// Set max received message size to unlimited ...
			netNamedPipeBinding.OpenTimeout	 = TimeSpan.MaxValue;
			netNamedPipeBinding.CloseTimeout	= TimeSpan.MaxValue;
			netNamedPipeBinding.SendTimeout	 = TimeSpan.MaxValue;
			netNamedPipeBinding.ReceiveTimeout  = TimeSpan.MaxValue;
			netNamedPipeBinding.MaxReceivedMessageSize = int.MaxValue;

			// Set ReaderQuotas unlimited ...
			System.Xml.XmlDictionaryReaderQuotas  netNamedPipeBindingReaderQuotas  = new System.Xml.XmlDictionaryReaderQuotas();
			netNamedPipeBindingReaderQuotas.MaxArrayLength = int.MaxValue;
			netNamedPipeBindingReaderQuotas.MaxBytesPerRead = int.MaxValue;
			netNamedPipeBindingReaderQuotas.MaxStringContentLength = int.MaxValue;

			// Assigns the prepared quotas object through reflection on the binding's public
			// ReaderQuotas property.
			netNamedPipeBinding.GetType().GetProperty("ReaderQuotas").SetValue(netNamedPipeBinding, netNamedPipeBindingReaderQuotas, null);

			return netNamedPipeBinding;
		}
		#endregion
	}

	#endregion
}
