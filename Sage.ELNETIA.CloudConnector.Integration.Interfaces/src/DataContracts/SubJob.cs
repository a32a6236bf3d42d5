/*
 * Carries one subjob under a job, tying its own identifier, code, description and status to the
 * parent job's identifier.
 */
using System;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>An extra (subjob) of a job.</summary>
	[DataContract]
	public class SubJob
	{
		/// <summary>
		/// The parent's identifier comes first, before the subjob's own; both are strings, so
		/// swapping them compiles without warning.
		/// </summary>
		public SubJob(string jobUniqueIdentifier, string uniqueIdentifier, string code, string description, string status)
		{
			JobUniqueIdentifier = jobUniqueIdentifier;
			UniqueIdentifier = uniqueIdentifier;
			Code = code;
			Description = description;
			Status = status;
		}

		[DataMember]
		public string JobUniqueIdentifier { get; set; }

		[DataMember]
		public string UniqueIdentifier { get; set; }

		[DataMember]
		public string Code { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string Status { get; set; }
	}
}
