/*
 * Holds one contact's fields as filled by the list providers and converts them into one of four
 * cloud data contracts. Each GetAs method first records the contact kind in Type and then calls a
 * private builder. Each builder passes its own subset of the fields to the contract constructor by
 * position, so the argument order must match that constructor. Fields a caller never set reach the
 * contract as null.
 */
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;
using System;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    internal class InternalContact
    {
        public string UniqueIdentifier { get; set; }
        public string ParentCompany { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Set only by the GetAs methods, just before conversion.
        /// </summary>
        public ContactType Type { get; set; }
        public string BusinessType { get; set; }
        public string[] BusinessEnterpriseType { get; set; }
        public string[] Trades { get; set; }
        public string Region { get; set; }
        public string Location { get; set; }

        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string Extension { get; set; }
        public string Fax { get; set; }
        public string Mobile { get; set; }
        public string Pager { get; set; }
        public string Email { get; set; }
        public string WebAddress { get; set; }

        private PersonContact GetPersonContact()
        {
            // The person contract uses ParentCompany, Extension, Pager, Email and WebAddress, but
            // no address fields.
            PersonContact pc = new PersonContact(this.UniqueIdentifier, this.ParentCompany, this.Name, this.Description, this.Phone, this.Extension, this.Fax, this.Mobile, this.Pager, this.Email, this.WebAddress, this.Status);
            return pc;
        }

        private CompanyContact GetCompanyContact()
        {
            // Country is passed before PostalCode here. Trades and BusinessEnterpriseType are
            // passed as the same array references.
            CompanyContact cc = new CompanyContact(this.UniqueIdentifier, this.Name, this.Trades, this.BusinessEnterpriseType, this.Region, this.Location, this.Address1, this.Address2, this.Address3, this.Address4, this.City, this.State, this.Country, this.PostalCode, this.Phone, this.Fax, this.Email, this.WebAddress, this.Status);
            return cc;
        }

        private Job GetJobContact()
        {
            // The job contract takes only Address1 and Address2, with no parent company or email.
            Job job = new Job(this.UniqueIdentifier, this.Name, this.Description, this.Address1, this.Address2, this.City, this.State, this.Country, this.PostalCode, this.Phone, this.Fax, this.Mobile, this.Status);
            return job;
        }

        private Vendor GetVendorContact()
        {
            // The vendor contract adds ParentCompany and BusinessType to the job's set of fields.
            Vendor vendor = new Vendor(this.UniqueIdentifier, this.ParentCompany, this.Name, this.Description, this.BusinessType, this.Address1, this.Address2, this.City, this.State, this.Country, this.PostalCode, this.Phone, this.Fax, this.Mobile, this.Status);
            return vendor;
        }

        public Job GetAsJob()
        {
            this.Type = ContactType.Job;
            return GetJobContact();
        }

        public Vendor GetAsVendor()
        {
            this.Type = ContactType.Vendor;
            return GetVendorContact();
        }

        public CompanyContact GetAsCompany()
        {
            this.Type = ContactType.Company;
            return GetCompanyContact();
        }

        public PersonContact GetAsPerson()
        {
            this.Type = ContactType.Person;
            return GetPersonContact();
        }
    }
}
