/*
 * Carries one category of a job's cost code for the cloud connector as eight strings. These are
 * the unique identifiers of its job, subjob and cost code, its own unique identifier, code,
 * description, accumulation type and status. Every property is a DataMember, so all eight are
 * serialized under their property names.
 */
using System;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>A category of a cost code.</summary>
	[DataContract]
	public class Category
	{
		/// <summary>
		/// Sets all eight properties in the order given; DataContractSerializer fills the
		/// properties without calling this constructor.
		/// </summary>
		public Category(string jobUniqueIdentifier, string subJobUniqueIdentifier, string costCodeUniqueIdentifier, string uniqueIdentifier, string code, string description, string accumulationType, string status)
		{
			JobUniqueIdentifier = jobUniqueIdentifier;
			SubJobUniqueIdentifier = subJobUniqueIdentifier;
			CostCodeUniqueIdentifier = costCodeUniqueIdentifier;
			UniqueIdentifier = uniqueIdentifier;
			Code = code;
			Description = description;
			AccumulationType = accumulationType;
			Status = status;
		}

		[DataMember]
		public string JobUniqueIdentifier { get; set; }

		[DataMember]
		public string SubJobUniqueIdentifier { get; set; }

		[DataMember]
		public string CostCodeUniqueIdentifier { get; set; }

		[DataMember]
		public string UniqueIdentifier { get; set; }

		[DataMember]
		public string Code { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string AccumulationType { get; set; }

		[DataMember]
		public string Status { get; set; }
	}
}
