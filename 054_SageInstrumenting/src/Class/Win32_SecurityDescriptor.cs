/*
 * Wraps a WMI ManagementObject passed on to the BaseWmiObject constructor and exposes five
 * ParseValue-tagged properties: the control flags, the owner and group as untyped objects, and the
 * DACL and SACL as object arrays. Each property simply reads and writes its backing field, with no
 * validation.
 */
using Sage.Parser;

namespace Sage.Instrumenting.Class
{
	public class Win32_SecurityDescriptor : BaseWmiObject
	{
		public Win32_SecurityDescriptor(System.Management.ManagementObject mo) : base(mo)
		{
		}

		[ParseValue]
		public uint ControlFlags
		{
			get { return m_controlflags; }
			set { m_controlflags = value; }
		}

		[ParseValue]
		public object[] DACL
		{
			get { return m_dacl; }
			set { m_dacl = value; }
		}

		[ParseValue]
		public object Group
		{
			get { return m_group; }
			set { m_group = value; }
		}

		[ParseValue]
		public object Owner
		{
			get { return m_owner; }
			set { m_owner = value; }
		}

		[ParseValue]
		public object[] SACL
		{
			get { return m_sacl; }
			set { m_sacl = value; }
		}

		private uint m_controlflags;
		private object [] m_dacl;
		private object m_group;
		private object m_owner;
		private object [] m_sacl;
	}
}
