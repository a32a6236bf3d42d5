/*
 * Holds one accounts payable vendor as a data contract of fifteen text fields: identity, parent
 * company, name, description, business type, two address lines, city, state, country, postal code,
 * phone, fax, mobile and status. The constructor fills every field at once, and each field can
 * also be set on its own.
 */
using System;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>A vendor of accounts payable.</summary>
	[DataContract]
	public class Vendor
	{
		/// <summary>
		/// Copies each argument into its property as given, with no checking, so null or empty text
		/// is stored as it is. The text arguments are easy to swap, so callers must keep this
		/// order.
		/// </summary>
		public Vendor(string uniqueIdentifier, string parentCompany, string name, string description, string businessType, string address1, string address2, string city, string state, string country, string postalCode, string phone, string fax, string mobile, string status)
		{
			UniqueIdentifier = uniqueIdentifier;
			ParentCompany = parentCompany;
			Name = name;
			Description = description;
			BusinessType = businessType;
			Address1 = address1;
			Address2 = address2;
			City = city;
			State = state;
			Country = country;
			PostalCode = postalCode;
			Phone = phone;
			Fax = fax;
			Mobile = mobile;
			Status = status;
		}

		/// <summary>
		/// Every property is a data member with a public setter, so all fifteen are carried when
		/// the object is serialized.
		/// </summary>
		[DataMember]
		public string UniqueIdentifier { get; set; }

		[DataMember]
		public string ParentCompany { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string BusinessType { get; set; }

		[DataMember]
		public string Address1 { get; set; }

		[DataMember]
		public string Address2 { get; set; }

		[DataMember]
		public string City { get; set; }

		[DataMember]
		public string State { get; set; }

		[DataMember]
		public string Country { get; set; }

		[DataMember]
		public string PostalCode { get; set; }

		[DataMember]
		public string Phone { get; set; }

		[DataMember]
		public string Fax { get; set; }

		[DataMember]
		public string Mobile { get; set; }

		[DataMember]
		public string Status { get; set; }
	}
}
