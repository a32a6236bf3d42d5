/*
 * Binds the generic BaseWmiObjectCollection to Win32_SecurityDescriptor items and reports
 * Win32_SecurityDescriptor as its WMI class name through the ClassName override.
 */
namespace Sage.Instrumenting.Class
{
	public class Win32_SecurityDescriptorCollection : BaseWmiObjectCollection<Win32_SecurityDescriptor>
	{
		private string m_wmiClassName = "Win32_SecurityDescriptor";

		public Win32_SecurityDescriptorCollection() { }

		protected override string ClassName
		{
			get { return m_wmiClassName; }
		}
	}
}
