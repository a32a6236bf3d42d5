/*
 * Carries one company of an address book as a serializable data contract: identity, name, two
 * string arrays of trades and enterprise types, a four-line address, contact numbers and a status.
 * It has only a full constructor plus public setters, so senders fill it in one call and receivers
 * read the DataMember properties.
 */
using System;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>A company of the address book.</summary>
	[DataContract]
	public class CompanyContact
	{
		/// <summary>
		/// Parameters map one to one, in order, onto the properties of the same names; since nearly
		/// all are strings, swapping two arguments compiles and silently puts values in the wrong
		/// fields. The two arrays are kept as the same references, so later changes the caller
		/// makes to them show through here.
		/// </summary>
		public CompanyContact(string uniqueIdentifier, string name, string[] trades, string[] businessEnterpriseType, string region, string location, string address1, string address2, string address3, string address4, string city, string state, string country, string postalCode, string phone, string fax, string email, string webAddress, string status)
		{
			UniqueIdentifier = uniqueIdentifier;
			Name = name;
			Trades = trades;
			BusinessEnterpriseType = businessEnterpriseType;
			Region = region;
			Location = location;
			Address1 = address1;
			Address2 = address2;
			Address3 = address3;
			Address4 = address4;
			City = city;
			State = state;
			Country = country;
			PostalCode = postalCode;
			Phone = phone;
			Fax = fax;
			Email = email;
			WebAddress = webAddress;
			Status = status;
		}

		[DataMember]
		public string UniqueIdentifier { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string[] Trades { get; set; }

		[DataMember]
		public string[] BusinessEnterpriseType { get; set; }

		[DataMember]
		public string Region { get; set; }

		[DataMember]
		public string Location { get; set; }

		[DataMember]
		public string Address1 { get; set; }

		[DataMember]
		public string Address2 { get; set; }

		[DataMember]
		public string Address3 { get; set; }

		[DataMember]
		public string Address4 { get; set; }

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
		public string Email { get; set; }

		[DataMember]
		public string WebAddress { get; set; }

		[DataMember]
		public string Status { get; set; }
	}
}
