/*
 * Carries one equipment cost code as an identifier, code and description; its shape matches
 * Equipment and Certification, but it is a separate type with no shared base.
 */
using System;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>A cost code of equipment.</summary>
	[DataContract]
	public class EquipmentCostCode
	{
		public EquipmentCostCode(string uniqueIdentifier, string code, string description)
		{
			UniqueIdentifier = uniqueIdentifier;
			Code = code;
			Description = description;
		}

		[DataMember]
		public string UniqueIdentifier { get; set; }

		[DataMember]
		public string Code { get; set; }

		[DataMember]
		public string Description { get; set; }
	}
}
