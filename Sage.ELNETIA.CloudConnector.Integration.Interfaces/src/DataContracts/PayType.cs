/*
 * Carries one payroll pay type as a serializable identifier, type, description and category, all
 * strings stored exactly as passed; nothing is validated, so empty or null values pass straight
 * through.
 */
using System;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>A pay type (pay id) of payroll.</summary>
	[DataContract]
	public class PayType
	{
		public PayType(string uniqueIdentifier, string type, string description, string category)
		{
			UniqueIdentifier = uniqueIdentifier;
			Type = type;
			Description = description;
			Category = category;
		}

		[DataMember]
		public string UniqueIdentifier { get; set; }

		[DataMember]
		public string Type { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string Category { get; set; }
	}
}
