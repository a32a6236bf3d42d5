// Stand-in for IIS's Microsoft.Web.Administration ApplicationPoolCollection: the pools, found by name (null when
// there is none of that name).
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.Web.Administration
{
	public class ApplicationPoolCollection : Collection<ApplicationPool>
	{
		public ApplicationPool this[string name]
		{
			get { return this.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)); }
		}
	}
}
