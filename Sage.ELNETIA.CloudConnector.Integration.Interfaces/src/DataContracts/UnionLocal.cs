/*
 * Carries one local of a union and its classes, the middle level between Union.Locals and
 * UnionClass; it holds no reference back to its union, and the array is kept as passed.
 */
using System;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>A local of a union, with its classes.</summary>
	[DataContract]
	public class UnionLocal
	{
		public UnionLocal(string uniqueIdentifier, string code, string description, UnionClass[] classes)
		{
			UniqueIdentifier = uniqueIdentifier;
			Code = code;
			Description = description;
			Classes = classes;
		}

		[DataMember]
		public string UniqueIdentifier { get; set; }

		[DataMember]
		public string Code { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public UnionClass[] Classes { get; set; }
	}
}
