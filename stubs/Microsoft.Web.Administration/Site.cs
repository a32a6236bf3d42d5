// Stand-in for IIS's Microsoft.Web.Administration Site, which is not available here: a site's id, name and
// applications.
using System.Collections.Generic;

namespace Microsoft.Web.Administration
{
	public class Site
	{
		public long Id { get; set; }

		public string Name { get; set; }
		public IList<Application> Applications { get; } = new List<Application>();
	}
}
