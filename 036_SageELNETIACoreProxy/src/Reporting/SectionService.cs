using System;
using System.ServiceModel;

using Sage.MINOVIO.Core;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
	/// <summary>
	/// Provides a service contract for a section
	/// </summary>
	[ServiceBehavior(
		InstanceContextMode = InstanceContextMode.Single,
		ConcurrencyMode = ConcurrencyMode.Single,
		UseSynchronizationContext = true)]
	public class SectionService :
		ServiceBase<SectionService, ISection>,
		ISectionService
	{
        #region SectionService Constructor

        /// <summary>
        /// SectionService constructor
        /// </summary>
        public SectionService()
		{
		}

		#endregion   
		#region GetName

		/// <summary>
		/// Get name of section
		/// </summary>
		/// <param name="strSectionGUID"></param>
		/// <returns></returns>
		public string GetName(string strSectionGUID)
		{
			// A null return comes only from the fault path; a found section returns its own Name,
			// which may itself be null.
			try
			{
				// return section name
				return SectionService.GetObject(strSectionGUID).Name;
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strSectionGUID);

				// return null
				return null;
			}
		}

        #endregion   
        #region GetReportObjects

        /// <summary>
        /// Get sections report objects
        /// </summary>
        /// <param name="strSectionGUID"></param>
        /// <returns>report objects</returns>
        public string[] GetReportObjects(string strSectionGUID)
		{
			// References are created with the section GUID as parent, so each report object
			// reference is tied to this section; a null array is passed back as null, not as an
			// empty array.
			try
			{
				// get section report objects
				Sage.MINOVIO.Core.Reporting.IReportObject[] a_reportObjects = SectionService.GetObject(strSectionGUID).ReportObjects;

				// create report object references
				return (a_reportObjects == null ? null : ReportObjectService.CreateReferences(strSectionGUID, a_reportObjects));
			}
			catch (System.Exception ex)
			{
				// throw fault exception
				Exceptions.ThrowFaultException(ex, strSectionGUID);

				// return null
				return null;
			}
		}

		#endregion
	}
}
