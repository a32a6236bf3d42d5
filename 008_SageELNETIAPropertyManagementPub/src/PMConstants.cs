using System;

namespace Sage.ELNETIA.PropertyManagement.Public
{
    ///<summary>
    /// Contains PropertyManagement-wide constants.
    ///</summary>
    public sealed class PMConstants 
    {
        #region LSM - The Lease-Status Manager of the PMDataAccessServiceWrapper
        ///<summary>
        ///Lease status enumeration.
        ///</summary>
        public enum LeaseStatusEnum
        {
            STATUS_FUTURE   = 1,
            STATUS_CANCELLED = 2,
            STATUS_CURRENT = 3,
            STATUS_FUTURE_REVISION  = 4,
            STATUS_TERMINATED  = 5,
            STATUS_HISTORICAL  = 6,
            STATUS_ARCHIVED = 7
        };
        ///<summary>
        ///Gets the string value of the 'nLeaseStatus' value.
        ///</summary> 
        ///<param name="nLeaseStatus">value of the lease status (use export type for cfg)</param>
        public static string GetLeaseStatusString(short nLeaseStatus)
        {
            // Returned unchanged for any code outside 1 through 7, including zero and negative
            // values, so callers always get non-null display text.
            string strRet = "status not handled";
            switch (nLeaseStatus)
            {
                // Each case casts the enum to short so the switch compares directly against the
                // short parameter; a new status needs both an enum member and a case here.
                case (short)PMConstants.LeaseStatusEnum.STATUS_FUTURE:
                    strRet = "Future";
                    break;
                case (short)PMConstants.LeaseStatusEnum.STATUS_CANCELLED:
                    // The display text uses the single-l spelling even though the enum member is
                    // STATUS_CANCELLED.
                    strRet = "Canceled";
                    break;
                case (short)PMConstants.LeaseStatusEnum.STATUS_CURRENT:
                    strRet = "Current";
                    break;
                case (short)PMConstants.LeaseStatusEnum.STATUS_FUTURE_REVISION:
                    strRet = "Future Revision";
                    break;
                case (short)PMConstants.LeaseStatusEnum.STATUS_TERMINATED:
                    strRet = "Terminated";
                    break;
                case (short)PMConstants.LeaseStatusEnum.STATUS_HISTORICAL:
                    strRet = "Historical";
                    break;
                case (short)PMConstants.LeaseStatusEnum.STATUS_ARCHIVED:
                    strRet = "Archived";
                    break;
            }
            return strRet;
        }
        #endregion LSM - The Lease-Status Manager of the PMDataAccessServiceWrapper

        ///<summary>
        /// Utility Function creating a substring with formatted content.
        ///</summary> 
        ///<param name="lease">The lease number of the selected lease.</param>
        ///<param name="rev">The lease revision number of the selected lease.</param>
        public static string FormatLeaseRev(string lease, string rev)
        {
            // Appends the revision in parentheses with no separator, e.g. lease "1001" and rev "2"
            // give "1001(2)". Null arguments format as empty text.
            return String.Format("{0}({1})", lease, rev);
        }

        ///<summary>
        /// Utility Function used to create the lease rev tag.
        ///</summary>
        ///<param name="revParenthesis">Determines whether to use a pair of (rev) parenthesis.</param>
        public static string LeaseRevTag(bool revParenthesis)
        {
            // The tag always starts with this fixed prefix and always ends with a trailing space,
            // so it can be placed directly before other text.
            string rev = "[403I]";
            if (revParenthesis)
                rev += "(Rev) ";
            else
                rev += " ";
            return rev;
        }

        /// <summary>
        /// The private constructor prevents instances; the class only exposes static members and a
        /// nested enum.
        /// </summary>
        private PMConstants() 
        {
        }
    }
}
