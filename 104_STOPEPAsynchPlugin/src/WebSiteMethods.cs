using System.Collections.Generic;
using Microsoft.Web.Administration;

namespace STOPEPAsynchPlugin
{
	/// <summary>
	/// Reads the web sites of the local IIS.
	/// </summary>
	static class WebSiteMethods
	{
		public enum WebsiteType
		{
			Default,
			Other
		}

		/// <summary>
		/// The names of the sites of that type, "; " apart: the default site is IIS's first site (id 1),
		/// the others are all the rest. "Not found" when there is none.
		/// </summary>
		public static string GetWebSites(WebsiteType type)
		{
			List<string> names = new List<string>();
			using (ServerManager manager = new ServerManager())
			{
				foreach (Site site in manager.Sites)
				{
					if ((site.Id == 1) == (type == WebsiteType.Default))
					{
						names.Add(site.Name);
					}
				}
			}

			return names.Count == 0 ? "Not found" : string.Join("; ", names);
		}
	}
}
