// Stand-in for IIS's Microsoft.Web.Administration Application: its path in the site and its virtual directories.
using System.Collections.Generic;

namespace Microsoft.Web.Administration
{
	public class Application
	{
		public string Path { get; set; }
		public IList<VirtualDirectory> VirtualDirectories { get; } = new List<VirtualDirectory>();
	}
}
