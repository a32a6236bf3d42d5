/*
 * Describes one cost code under a job, and optionally a subjob, by their identifiers, with its own
 * code, description, status and a set of flags for the kinds of cost it takes.
 */
using System;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>A cost code of a job, with the cost types it takes.</summary>
	[DataContract]
	public class CostCode
	{
		/// <summary>
		/// Arguments are assigned in order to the matching properties; the seven booleans sit side
		/// by side, so their order (group, labor, material, subcontract, equipment, overhead,
		/// other) must match at the call site.
		/// </summary>
		public CostCode(string jobUniqueIdentifier, string subJobUniqueIdentifier, string uniqueIdentifier, string code, string description, string status, bool isGroup, bool isLabor, bool isMaterial, bool isSubcontract, bool isEquipment, bool isOverhead, bool isOther)
		{
			JobUniqueIdentifier = jobUniqueIdentifier;
			SubJobUniqueIdentifier = subJobUniqueIdentifier;
			UniqueIdentifier = uniqueIdentifier;
			Code = code;
			Description = description;
			Status = status;
			IsGroup = isGroup;
			IsLabor = isLabor;
			IsMaterial = isMaterial;
			IsSubcontract = isSubcontract;
			IsEquipment = isEquipment;
			IsOverhead = isOverhead;
			IsOther = isOther;
		}

		[DataMember]
		public string JobUniqueIdentifier { get; set; }

		[DataMember]
		public string SubJobUniqueIdentifier { get; set; }

		[DataMember]
		public string UniqueIdentifier { get; set; }

		[DataMember]
		public string Code { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string Status { get; set; }

		/// <summary>
		/// The flags are independent; nothing here stops several of them being true at once.
		/// </summary>
		[DataMember]
		public bool IsGroup { get; set; }

		[DataMember]
		public bool IsLabor { get; set; }

		[DataMember]
		public bool IsMaterial { get; set; }

		[DataMember]
		public bool IsSubcontract { get; set; }

		[DataMember]
		public bool IsEquipment { get; set; }

		[DataMember]
		public bool IsOverhead { get; set; }

		[DataMember]
		public bool IsOther { get; set; }
	}
}
