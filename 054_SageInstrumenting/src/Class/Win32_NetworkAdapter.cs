using Sage.Parser;

namespace Sage.Instrumenting.Class
{
	/// <summary>
	/// Wraps one Win32_NetworkAdapter instance: the adapter's name and the name of its connection.
	/// </summary>
	public class Win32_NetworkAdapter : BaseWmiObject
	{
		public Win32_NetworkAdapter(System.Management.ManagementObject mo) : base(mo)
		{
		}

		[ParseValue]
		public string Name { get; set; }

		[ParseValue]
		public string NetConnectionID { get; set; }
	}
}
