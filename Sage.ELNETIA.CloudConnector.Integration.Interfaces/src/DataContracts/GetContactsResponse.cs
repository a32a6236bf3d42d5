/*
 * Returns address-book companies and persons in one response built on ResponseBase: the success
 * constructor sets the hash, the unchanged flag and both arrays, while the failure constructor
 * sets only errors, retry delay and warnings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>The address book's companies and persons given to the connector, with the hash of their values.</summary>
	[DataContract]
	public class GetContactsResponse : ResponseBase
	{
		public GetContactsResponse(IEnumerable<string> warnings, string hash, bool unchanged, CompanyContact[] companies, PersonContact[] persons)
			: base(warnings)
		{
			Hash = hash;
			Unchanged = unchanged;
			Companies = companies;
			Persons = persons;
		}

		/// <summary>
		/// On this path Hash stays null, Unchanged false and both arrays null, so readers should
		/// check Succeeded first.
		/// </summary>
		public GetContactsResponse(IEnumerable<ErrorInformation> errors, TimeSpan retryAfter, IEnumerable<string> warnings)
			: base(errors, retryAfter, warnings)
		{
		}

		[DataMember]
		public string Hash { get; set; }

		[DataMember]
		public bool Unchanged { get; set; }

		[DataMember]
		public CompanyContact[] Companies { get; set; }

		[DataMember]
		public PersonContact[] Persons { get; set; }
	}
}
