/*
 * Carries one union with its locals nested as an array, so a union, its locals and their classes
 * form a three-level tree in one contract; the array is kept as passed.
 */
using System;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>A union, with its locals.</summary>
	[DataContract]
	public class Union
	{
		public Union(string uniqueIdentifier, string code, string description, UnionLocal[] locals)
		{
			UniqueIdentifier = uniqueIdentifier;
			Code = code;
			Description = description;
			Locals = locals;
		}

		[DataMember]
		public string UniqueIdentifier { get; set; }

		[DataMember]
		public string Code { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public UnionLocal[] Locals { get; set; }
	}
}
