/*
 * Pairs a rejected entity of any type with the ErrorInformation that goes with it, so a response
 * can return the failing item alongside its error.
 */
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>An entry that was rejected, with why.</summary>
	[DataContract]
	public class EntityErrorInformation<T>
	{
		public EntityErrorInformation(ErrorInformation error, T entity)
		{
			Error = error;
			Entity = entity;
		}

		[DataMember]
		public ErrorInformation Error { get; set; }

		[DataMember]
		public T Entity { get; set; }
	}
}
