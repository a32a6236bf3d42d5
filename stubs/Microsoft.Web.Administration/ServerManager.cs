// Stand-in for IIS's Microsoft.Web.Administration ServerManager, which is not available here: IIS is not
// rebuilt, so this machine's web server holds no sites and no application pools.
using System;
using System.Collections.Generic;

namespace Microsoft.Web.Administration
{
	public class ServerManager : IDisposable
	{
		readonly List<Site> _sites = new List<Site>();
		readonly ApplicationPoolCollection _applicationPools = new ApplicationPoolCollection();

		public IList<Site> Sites
		{
			get { return _sites; }
		}

		public ApplicationPoolCollection ApplicationPools
		{
			get { return _applicationPools; }
		}

		public void Dispose()
		{
		}
	}
}
