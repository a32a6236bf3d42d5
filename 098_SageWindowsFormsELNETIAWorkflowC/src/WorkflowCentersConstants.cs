/*
 * Exposes fixed return parameter names as static read-only properties: one for job existence and
 * four current-month names for the PR, JC, CN and GL prefixes.
 */
using Sage.Configuration;
using Sage.Business.ELNETIA;


namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for WorkflowCentersConstants.
	/// </summary>
	public class WorkflowCentersConstants
	{
		public static string PJJobExists_ReturnParam
		{
			get { return "PJJobExists"; }
		}

		public static string CurrentMonthData_PRReturnParam
		{
			get { return "PRCurrentMonth"; }
		}

		public static string CurrentMonthData_JCReturnParam
		{
			get { return "JCCurrentMonth"; }
		}

		public static string CurrentMonthData_CNReturnParam
		{
			get { return "CNCurrentMonth"; }
		}

		public static string CurrentMonthData_GLReturnParam
		{
			get { return "GLCurrentMonth"; }
		}

	}
}
