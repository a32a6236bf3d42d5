/*
 * Collection of Win32_Service wrappers that reports its WMI class through ClassName. It can narrow
 * the query to one service through WindowsServiceName and ConditionClause, and it offers a
 * case-insensitive lookup by name.
 */
using System;

using Sage.Instrumenting.Class;

namespace Sage.Instrumenting.Class
{
	public class Win32_ServiceCollection : BaseWmiObjectCollection<Win32_Service>
	{
		public Win32_ServiceCollection() { }

		private const string m_wmiClassName = "Win32_Service";

		protected override string ClassName
		{
			get { return m_wmiClassName; }
		}

		/// <summary>
		/// Lowercases both sides and returns the first match, skipping services without a name;
		/// null or empty input returns null.
		/// </summary>
		public Win32_Service this[string serviceName]
		{
			get
			{
				if (string.IsNullOrEmpty(serviceName))
				{
					return null;
				}

				string nameToUse = serviceName.ToLower();

				foreach (Win32_Service service in this)
				{
					if ((string.IsNullOrEmpty(service.Name) == false) && (service.Name.ToLower() == nameToUse))
					{
						return service;
					}
				}

				return null;
			}
		}

		public string WindowsServiceName
		{
			get { return m_serviceName; }
			set { m_serviceName = value; }
		}

		protected override string ConditionClause
		{
			get
			{
				if (string.IsNullOrEmpty(WindowsServiceName) == false)
				{
					// Backslashes are doubled before quotes are escaped, so a\b'c becomes
					// Name='a\\b\'c'; an empty name gives null.
					return string.Format("Name='{0}'", WindowsServiceName.Replace("\\", "\\\\").Replace("'", "\\'"));
				}
				else
				{
					return null;
				}
			}
		}

		private string m_serviceName;
	}
}
