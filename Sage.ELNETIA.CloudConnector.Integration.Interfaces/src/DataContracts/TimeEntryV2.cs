/*
 * Extends TimeEntry with identifiers of a union, union local and union class, so anything that
 * takes a TimeEntry also accepts it.
 */
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>A time entry with the union fields.</summary>
	[DataContract]
	public class TimeEntryV2 : TimeEntry
	{
		[DataMember] public string UnionUniqueIdentifier { get; set; }
		[DataMember] public string UnionLocalUniqueIdentifier { get; set; }
		[DataMember] public string UnionClassUniqueIdentifier { get; set; }
	}
}
