// Stand-in for IIS's Microsoft.Web.Administration VirtualDirectory: the folder a path of an application serves.
namespace Microsoft.Web.Administration
{
	public class VirtualDirectory
	{
		public string Path { get; set; }
		public string PhysicalPath { get; set; }
	}
}
