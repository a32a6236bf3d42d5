/*
 * Lists Win32_ComputerSystem instances through BaseWmiObjectCollection, supplying only the WMI
 * class name; it overrides no condition clause.
 */
using System.Management;

namespace Sage.Instrumenting.Class
{
	public class Win32_ComputerSystemCollection : BaseWmiObjectCollection<Win32_ComputerSystem>
	{
		#region Member Vars

		private const string m_wmiClassName = "Win32_ComputerSystem";

		#endregion

		#region .ctors
		public Win32_ComputerSystemCollection()
		{
		}
		#endregion

		protected override string ClassName
		{
			get { return m_wmiClassName; }
		}
	}
}
