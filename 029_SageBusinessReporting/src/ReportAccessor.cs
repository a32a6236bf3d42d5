/*
 * Produces report group names from the application abbreviation alone, with no data access.
 */
using System;
using System.Collections.Generic;

namespace Sage.Business.Reporting
{
	public class ReportAccessor
	{
        #region Interface

        /// <summary>
        /// Retrieve repoort group names
        /// </summary>
        public List<string> GetReportGroupNames(string applicationAbbreviation)
        {
            List<string> templist = new List<string>();
            // Ten names are built by appending 1 through 10, so "AP" yields "AP1" up to "AP10".
            for (int i = 1; i <= 10; i++)
            {
                templist.Add(String.Format("{0}{1}", applicationAbbreviation, i));
            }
            return templist;
        }

        #endregion
	}
}
