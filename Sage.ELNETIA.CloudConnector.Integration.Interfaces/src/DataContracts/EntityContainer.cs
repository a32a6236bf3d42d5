using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>
	/// An entity list given to the connector with the hash of its values; Unchanged tells that the hash
	/// is the one the connector gave, and the list is then empty.
	/// </summary>
	[DataContract]
	public class EntityContainer<T> : ResponseBase
	{
		public EntityContainer(IEnumerable<string> warnings, string hash, bool unchanged, T[] entities)
			: base(warnings)
		{
			Hash = hash;
			Unchanged = unchanged;
			Entities = entities;
		}

		public EntityContainer(IEnumerable<ErrorInformation> errors, TimeSpan retryAfter, IEnumerable<string> warnings)
			: base(errors, retryAfter, warnings)
		{
		}

		[DataMember]
		public string Hash { get; set; }

		[DataMember]
		public bool Unchanged { get; set; }

		[DataMember]
		public T[] Entities { get; set; }
	}
}
