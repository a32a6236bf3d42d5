using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>A cost of equipment, to be posted (no plug-in takes it yet).</summary>
	[DataContract]
	public class EquipmentCost
	{
	}
}
