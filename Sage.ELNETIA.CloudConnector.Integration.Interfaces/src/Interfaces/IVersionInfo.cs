using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces
{
	/// <summary>The versions the connector asks a plug-in for.</summary>
	public interface IVersionInfo
	{
		GetInterfaceVersionResponse GetInterfaceVersion();
		GetProductVersionResponse GetProductVersion();
	}
}
