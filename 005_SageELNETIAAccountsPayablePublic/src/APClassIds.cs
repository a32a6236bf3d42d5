using System;
using JallaNor.Core.PresentationLayer;

namespace Sage.ELNETIA.AccountsPayable.Public
{
    /// <summary>
    /// Class ID Constants for Framework and Business Objects.
    /// </summary>
    public sealed class APClassIds
    {
        #region Constants
        #region APBusinessLayer Object Ids
        /// <summary>
        /// APBusinessLayer.ReferenceContactData class id.
        /// </summary>        
        public const string APBusinessLayer_ReferenceContactData_CLSID = "{DDE91C49-1892-4f31-B27B-B2AC37BF9CFD}";

        /// <summary>
        /// APBusinessLayer.DuplicateContactData class id.
        /// </summary>
        public const string APBusinessLayer_DuplicateContactData_CLSID = "{5DD543AC-28A6-4ECF-AE6A-835E789A4C87}";

        /// <summary>
        /// APBusinessLayer.ExtendContactSecurity class id.
        /// </summary>
        public const string APBusinessLayer_ExtendContactSecurity_CLSID = "{99E569EB-0A6E-40EF-8115-FD5493117834}";

        /// <summary>
        /// APBusinesslayer.APVendor class id.
        /// </summary>
        public const string APBusinesslayer_APVendor_CLSID = "{D7A1297A-DA57-4066-8C33-0D12034BAB5C}";
        #endregion                

        #region APPresentationLayer Object Ids
        /// <summary>
        /// APPresentationLayer.VendorCategorize class id.
        /// </summary>
        public const string APPresentationLayer_VendorCategorize_CLSID = "{57014012-0B3A-4ECA-BF2B-8602F3853C88}";
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor - class does not have any instance variables.
        /// </summary>
        private APClassIds()
        {
        }
        #endregion
    }
}
