// Stand-in for IIS's Microsoft.Web.Administration Site, which is not available here: a site's id and name.
namespace Microsoft.Web.Administration
{
	public class Site
	{
		public long Id { get; set; }

		public string Name { get; set; }
	}
}
