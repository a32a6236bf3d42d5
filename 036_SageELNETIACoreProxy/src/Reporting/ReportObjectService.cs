using System;
using System.ServiceModel;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
	/// <summary>
	/// The objects placed in a report's sections, by id (SectionService.GetReportObjects hands out the ids).
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, UseSynchronizationContext = true)]
	public class ReportObjectService : ServiceBase<ReportObjectService, IReportObject>, IReportObjectService
	{
		public ReportObjectService()
		{
		}

		public string GetName(string strReportObjectGUID)
		{
			try
			{
				return GetObject(strReportObjectGUID).Name;
			}
			catch (Exception e)
			{
				Exceptions.ThrowFaultException(e, strReportObjectGUID);
				return null;
			}
		}
	}
}
