using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataServices
{
	/// <summary>
	/// A company data folder the connector may open: what it connects with, the name shown and the
	/// folder. Two connections are equal when they connect with the same information to the same folder.
	/// </summary>
	[DataContract]
	public class Connection
	{
		public Connection(string connectionInformation, string name, string dataFolder)
		{
			ConnectionInformation = connectionInformation;
			Name = name;
			DataFolder = dataFolder;
		}

		[DataMember]
		public string ConnectionInformation { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string DataFolder { get; set; }

		public override bool Equals(object obj)
		{
			Connection other = obj as Connection;
			return other != null && string.Equals(ConnectionInformation, other.ConnectionInformation) && string.Equals(DataFolder, other.DataFolder);
		}

		public override int GetHashCode()
		{
			return (ConnectionInformation ?? string.Empty).GetHashCode() ^ (DataFolder ?? string.Empty).GetHashCode();
		}
	}
}
