/*
 * Serves IReportFormService by looking up the window behind each id and running the request on
 * that window's thread through Control.Invoke. The two OnForm helpers do this for every operation
 * but GetIsFormClosed, and hand any exception to Exceptions.ThrowFaultException with the id and
 * the call's arguments. With InstanceContextMode.Single and ConcurrencyMode.Single, one service
 * object handles all clients, one call at a time.
 */
using System;
using System.ServiceModel;
using System.Windows.Forms;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
	/// <summary>
	/// Print preview windows (ReportForm) for clients: each is made on the message window's thread and driven by
	/// its id; every call runs on the window's own thread.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, UseSynchronizationContext = true)]
	public class ReportFormService : ServiceBase<ReportFormService, IReportForm>, IReportFormService
	{
		public ReportFormService()
		{
		}

		/// <summary>
		/// The factory for new windows; MessagingForm.CreateReportForm builds each one.
		/// </summary>
		public static IReportForm CreateObject()
		{
			return MessagingForm.CreateReportForm();
		}

		/// <summary>
		/// Looks the window up by id; Control.Invoke then runs call on the window's thread, blocks
		/// until it finishes and returns its result as object, cast back to T. An exception from
		/// the lookup or from call, which Invoke passes back, goes to ThrowFaultException with the
		/// id and parameters; default(T) is returned only if that call comes back.
		/// </summary>
		private static T OnForm<T>(string strReportFormGUID, Func<IReportForm, T> call, params object[] parameters)
		{
			try
			{
				IReportForm form = GetObject(strReportFormGUID);
				return (T)((Control)form).Invoke(new Func<T>(() => call(form)));
			}
			catch (Exception e)
			{
				Exceptions.ThrowFaultException(e, strReportFormGUID, parameters);
				return default(T);
			}
		}

		/// <summary>
		/// Wraps an Action as a Func returning null so void operations share the same Invoke and
		/// fault path.
		/// </summary>
		private static void OnForm(string strReportFormGUID, Action<IReportForm> call, params object[] parameters)
		{
			OnForm<object>(strReportFormGUID, form => { call(form); return null; }, parameters);
		}

		/// <summary>Shows the report (by its id with ReportService) in the window.</summary>
		public void SetReport(string strReportFormGUID, string strReportGUID)
		{
			// The report lookup and usage count run on the service's thread before the window gets
			// the report; the count notes the window as one more holder of it.
			IReport report = ReportService.GetObject(strReportGUID);
			ReportService.IncrementUsageCount(report);
			OnForm(strReportFormGUID, form => form.Report = report, strReportGUID);
		}

		public void SetReportSource(string strReportFormGUID)
		{
			OnForm(strReportFormGUID, form => form.SetReportSource());
		}

		public void SetTitleText(string strReportFormGUID, string strTitleText)
		{
			// The trailing arguments given to OnForm only feed the fault report; here it is the
			// new title.
			OnForm(strReportFormGUID, form => form.TitleText = strTitleText, strTitleText);
		}

		public string GetTitleText(string strReportFormGUID)
		{
			return OnForm(strReportFormGUID, form => form.TitleText);
		}

		public void SetShowEmailPDFButton(string strReportFormGUID, bool bShow)
		{
			OnForm(strReportFormGUID, form => form.ShowEmailPDFButton = bShow, bShow);
		}

		public void AddEmailAddress(string strReportFormGUID, string strEmailAddress)
		{
			OnForm(strReportFormGUID, form => form.AddEmailAddress(strEmailAddress), strEmailAddress);
		}

		public void SetEmailBodyText(string strReportFormGUID, string strEmailBodyText)
		{
			OnForm(strReportFormGUID, form => form.EmailBodyText = strEmailBodyText, strEmailBodyText);
		}

		/// <summary>With this set, closing the window ends the proxy.</summary>
		public void SetKillProxyOnClose(string strReportFormGUID, bool bKillProxyOnClose)
		{
			OnForm(strReportFormGUID, form => form.KillProxyOnClose = bKillProxyOnClose, bKillProxyOnClose);
		}

		public void SetParentWindowHandle(string strReportFormGUID, IntPtr hParentWindow, int nReportPrintedMessage, int nFormClosedMessage, int nActivateFormMessage)
		{
			// All four values are set in one Invoke, so they change together on the window's
			// thread; only the handle goes into a fault report.
			OnForm(strReportFormGUID, form =>
			{
				form.ParentWindowHandle = hParentWindow;
				form.ReportPrintedMessage = nReportPrintedMessage;
				form.FormClosedMessage = nFormClosedMessage;
				form.ActivateFormMessage = nActivateFormMessage;
			}, hParentWindow);
		}

		public IntPtr GetWindowHandle(string strReportFormGUID)
		{
			return OnForm(strReportFormGUID, form => form.GetWindowHandle());
		}

		public bool GetIsFormClosed(string strReportFormGUID)
		{
			// Reads the flag directly on the service's thread, without Invoke and without OnForm's
			// fault conversion.
			IReportForm form = GetObject(strReportFormGUID);
			return form.IsFormClosed;
		}

		public void SetVisible(string strReportFormGUID, bool bVisible)
		{
			OnForm(strReportFormGUID, form => form.Visible = bVisible, bVisible);
		}

		public void Activate(string strReportFormGUID)
		{
			OnForm(strReportFormGUID, form => form.Activate());
		}

		public void Close(string strReportFormGUID)
		{
			OnForm(strReportFormGUID, form => form.Close());
		}
	}
}
