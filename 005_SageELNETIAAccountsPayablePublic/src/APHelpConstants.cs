using JallaNor.Core.PresentationLayer;

namespace Sage.ELNETIA.AccountsPayable.Public
{
    /// <summary>
    /// This class contains Help Constants for the Accounts Payable module.
    /// </summary>
    public sealed class APHelpConstants
    {
        #region Constants        
        /// <summary>
        /// Windows Help File Name.
        /// </summary>
        public const string AP_WINHELP_FILE = "AP.CHM";

        /// <summary>
        /// Tax Group Page Help Major Id.
        /// </summary>
        public const int APTAXGRP_MAJOR_ID = 23;

        /// <summary>
        /// Tax Group Page Help Minor Id.
        /// </summary>
        public const int APTAXGRP_MINOR_ID = 2;
        #endregion

        #region Constructors
        /// <summary>
        /// The class does not have any instance members.
        /// </summary>
        private APHelpConstants()
        {
        }
        #endregion
    }
}
