using Sage.MINOVIO.DataConnectionProvider;

namespace Sage.MINOVIO.CloudIntegration.Data
{
	/// <summary>The commands of the core data (the application data folder) that the cloud integration reads.</summary>
	public class CoreCommandProvider : CommandProviderBase
	{
		protected override string AssemblyUrl
		{
			get { return "tspath://shared/Sage.MINOVIO.CloudIntegration.Data.dll"; }
		}

		protected override string TypeName
		{
			get { return "Sage.MINOVIO.CloudIntegration.Data.CoreStoredProcedures"; }
		}
	}
}
