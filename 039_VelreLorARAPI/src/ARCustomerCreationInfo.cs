/*
 * Holds what a caller fills in to create an A/R customer, plus a customer type list with its
 * default. Both are built only inside this assembly, and callers can't change the A/B company link
 * or the type list.
 */
using System;
using System.Collections.Generic;

namespace VelreLor.AR_API
{

    public class ARCustomerCreationInfo
    {
        /// <summary>
        /// The A/B company link is set only here, so a caller can't attach or alter it after
        /// getting the object.
        /// </summary>
        internal ARCustomerCreationInfo(string abCompanyID)
        {
            ABCompanyID = abCompanyID;
        }
        public string Customer { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZIPCode { get; set; }

        public string Telephone { get; set; }
        public string Fax { get; set; }
        public string EmailAddress { get; set; }

        public string ABCompanyID { get; private set; }
    }

    public sealed class ARCustomerTypeList
    {
        internal ARCustomerTypeList(IEnumerable<string> typeList, string defaultType)
        {
            TypeList = typeList;
            DefaultType = defaultType;
        }

        public IEnumerable<string> TypeList { get; private set; }
        public string DefaultType { get; private set; }
    }
}
