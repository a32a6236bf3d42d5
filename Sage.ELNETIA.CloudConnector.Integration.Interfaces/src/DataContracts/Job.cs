/*
 * Carries one job-cost job as a data contract: identifier, name, description, a two-line address,
 * phone, fax, mobile and status.
 */
using System;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>A job of job cost.</summary>
	[DataContract]
	public class Job
	{
		/// <summary>
		/// The thirteen parameters are assigned in order to the properties of matching names; all
		/// are strings, so the compiler will not catch arguments passed in the wrong position, and
		/// nothing here checks or trims them.
		/// </summary>
		public Job(string uniqueIdentifier, string name, string description, string address1, string address2, string city, string state, string country, string postalCode, string phone, string fax, string mobile, string status)
		{
			UniqueIdentifier = uniqueIdentifier;
			Name = name;
			Description = description;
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

		[DataMember]
		public string UniqueIdentifier { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Description { get; set; }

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

		/// <summary>
		/// Status is free text; no set of allowed values is enforced here.
		/// </summary>
		[DataMember]
		public string Status { get; set; }
	}
}
