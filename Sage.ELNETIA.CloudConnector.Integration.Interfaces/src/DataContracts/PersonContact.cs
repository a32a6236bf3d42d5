/*
 * Carries one person of an address book, linked to a company by the ParentCompany string, with
 * description, phone numbers, email, web address and status.
 */
using System;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>A person of the address book.</summary>
	[DataContract]
	public class PersonContact
	{
		/// <summary>
		/// All twelve parameters are strings assigned in order to the same-named properties, so a
		/// swapped argument compiles silently; ParentCompany is stored as given and is not checked
		/// against any CompanyContact.
		/// </summary>
		public PersonContact(string uniqueIdentifier, string parentCompany, string name, string description, string phone, string extension, string fax, string mobile, string pager, string email, string webAddress, string status)
		{
			UniqueIdentifier = uniqueIdentifier;
			ParentCompany = parentCompany;
			Name = name;
			Description = description;
			Phone = phone;
			Extension = extension;
			Fax = fax;
			Mobile = mobile;
			Pager = pager;
			Email = email;
			WebAddress = webAddress;
			Status = status;
		}

		[DataMember]
		public string UniqueIdentifier { get; set; }

		[DataMember]
		public string ParentCompany { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string Phone { get; set; }

		/// <summary>
		/// Extension is kept apart from Phone and is not joined to it here.
		/// </summary>
		[DataMember]
		public string Extension { get; set; }

		[DataMember]
		public string Fax { get; set; }

		[DataMember]
		public string Mobile { get; set; }

		[DataMember]
		public string Pager { get; set; }

		[DataMember]
		public string Email { get; set; }

		[DataMember]
		public string WebAddress { get; set; }

		[DataMember]
		public string Status { get; set; }
	}
}
