using System;

namespace Sage.ELNETIA.AccountsPayable.Public
{
    /// <summary>
    /// This class contains Accounts Payable Constants.
    /// </summary>       
    public sealed class APConstants
    {
        #region Constants
        /// <summary>
        /// Application Abbreviation.
        /// </summary>
        public const string AP_APPL_ABBR = "AP"; //AP <==> Accounts Payable.

        /// <summary>
        /// Vendor Payment Day Type is the number of days.
        /// </summary>
        public const int VENDOR_PAYMENT_DAY_TYPE_NUMBER_OF_DAYS = 1;

        /// <summary>
        /// Vendor Payment Day Type is the day of the month.
        /// </summary>
        public const int VENDOR_PAYMENT_DAY_TYPE_DAY_OF_MONTH = 2;

        /// <summary>
        /// Vendor Payment Day Type is the day of the next month.
        /// </summary>
        public const int VENDOR_PAYMENT_DAY_TYPE_DAY_OF_NEXT_MONTH = 3;
        #endregion

        #region Constructors
        /// <summary>
        /// Class does not have any instance members.
        /// </summary>
        private APConstants()
        {
        }
        #endregion
    }
}
