using System;
using System.ServiceModel;

using Sage.MINOVIO.Core;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
	/// <summary>
	/// Provides a service contract for reading a subreport object
	/// </summary>
	[ServiceBehavior(
		InstanceContextMode = InstanceContextMode.Single,
		ConcurrencyMode = ConcurrencyMode.Single,
		UseSynchronizationContext = true)]
	public class SubreportObjectService :
		ServiceBase<SubreportObjectService, ISubreportObject>,
		ISubreportObjectService
	{
        #region SubreportObjectService Constructor

        /// <summary>
        /// SubreportObjectService constructor
        /// </summary>
        public SubreportObjectService()
		{
		}

        #endregion    
        #region GetSubreportName

        /// <summary>
        /// Get subreport name in subreport object
        /// </summary>
        /// <param name="strSubreportObjectGUID"></param>
        /// <returns></returns>
        public string GetSubreportName(string strSubreportObjectGUID)
		{
			// An unknown GUID becomes a fault carrying that GUID.
			try
			{
				// return subreport name
				return SubreportObjectService.GetObject(strSubreportObjectGUID).SubreportName;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strSubreportObjectGUID);

				// return null
				return null;
			}
		}

        #endregion   
        #region OpenSubreport

        /// <summary>
        /// Open subreport in subreport object
        /// </summary>
        /// <param name="strSubreportObjectGUID"></param>
        /// <param name="strReportName"></param>
        /// <returns>GUID to report</returns>
        public string OpenSubreport(
			string strSubreportObjectGUID,
			string strReportName)
		{
			// The opened report's reference is made with the subreport object GUID as parent,
			// which ties it to the subreport object, unlike references made with a null parent; a
			// null report yields a null GUID.
			try
			{
				// open subreport
				Sage.MINOVIO.Core.Reporting.IReport report = SubreportObjectService.GetObject(strSubreportObjectGUID).OpenSubreport(strReportName);

				// report object reference
				return (report == null ? null : ReportService.GetReference(strSubreportObjectGUID, report));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strSubreportObjectGUID, strReportName);

				// return null
				return null;
			}
		}

		#endregion
	}
}
