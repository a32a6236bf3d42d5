/*
 * Exposes proxy-wide state through instance properties, each of which reads or writes a matching
 * static Global property, so every ProxyInformation instance sees the same values.
 * NumberReportFormsOpen is read-only here and is incremented by MessagingForm when it creates a
 * ReportForm. IsProxyDead always returns false.
 */
using Sage.ELNETIA.CoreProxy.Reporting;
using Sage.MINOVIO.Core;
using Sage.MINOVIO.Core.Reporting;
namespace Sage.ELNETIA.CoreProxy
{
	#region ProxyInformation Class

	internal class ProxyInformation : IProxyInformation
	{
		#region Constructors

		public ProxyInformation ()
		{
		}

		#endregion

		#region Public Properties

		public bool KillProxyOnReportClose
		{
			get
			{
				return (ProxyInformation.GlobalKillProxyOnReportClose);
			}

			set
			{
				ProxyInformation.GlobalKillProxyOnReportClose = value;
			}
		}

		public IReport KillProxyOnReportCloseReport
		{
			get
			{
				return (ProxyInformation.GlobalKillProxyOnReportCloseReport);
			}

			set
			{
				ProxyInformation.GlobalKillProxyOnReportCloseReport = value;
			}
		}

		public int NumberReportFormsOpen
		{
			get
			{
				return (ProxyInformation.GlobalNumberReportFormsOpen);
			}
		}

		public bool IsProxyDead
		{
			get
			{
				// Hard-coded to false.
				return (false);
			}
		}

		#endregion

		#region Public Static Properties

		public static bool GlobalKillProxyOnReportClose
		{
			get;
			set;
		}

		public static IReport GlobalKillProxyOnReportCloseReport
		{
			get;
			set;
		}

		public static int GlobalNumberReportFormsOpen
		{
			get;
			set;
		}

		#endregion
	}

	#endregion
}
