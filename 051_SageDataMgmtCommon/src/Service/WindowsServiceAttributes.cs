/*
 * Captures the identity of a Windows service: machine, executable path, name, display name and
 * description. The values can be taken from a Win32_Service object, given directly, or copied from
 * another instance. Each constructor stores them and then calls getQueryConfig, which reads the
 * service's configuration by Name through ServiceWrapper once. ServiceAccountName therefore
 * reflects that single read, while ExecutableProductVersion reads the executable's version
 * resource on every access.
 */
using System;
using System.Diagnostics;
using Sage.Instrumenting.Class;

namespace Sage.DataMgmtCommon.Service
{
	/// <summary>
	/// Describes the characteristics of a Windows Service.
	/// </summary>
	public class WindowsServiceAttributes
	{
		#region Constructors

		public WindowsServiceAttributes(Win32_Service service, string fullPathToServiceExecutable)
		{
			if (service == null) throw new ArgumentNullException("service");
			// Only the executable path is checked here; the name, display name and description
			// come from the service object as they are.
			if (string.IsNullOrEmpty(fullPathToServiceExecutable)) throw new ArgumentNullException("fullPathToServiceExecutable");

			this.m_machineName = service.MachineName;
			this.m_fullPathToServiceExecutable = fullPathToServiceExecutable;

			this.m_name = service.Name;
			this.m_displayName = service.DisplayName;
			this.m_description = service.Description;
			getQueryConfig();
		}

		public WindowsServiceAttributes(string machineName, string fullPathToServiceExecutable, string name, string displayName, string description)
		{
			// Name, display name and description are not validated and may be null.
			if (string.IsNullOrEmpty(machineName)) throw new ArgumentNullException("machineName");
			if (string.IsNullOrEmpty(fullPathToServiceExecutable)) throw new ArgumentNullException("fullPathToServiceExecutable");
			
			this.m_machineName = machineName;
			this.m_fullPathToServiceExecutable = fullPathToServiceExecutable;

			this.m_name = name;
			this.m_displayName = displayName;
			this.m_description = description;
			getQueryConfig();
		}

		/// <summary>
		/// The copy reads the configuration again instead of sharing the source's, so the two can
		/// differ if the service changed in between.
		/// </summary>
		public WindowsServiceAttributes(WindowsServiceAttributes windowsServiceObj)
		{
			if (windowsServiceObj == null) throw new ArgumentNullException("windowsServiceObj");

			this.m_machineName = windowsServiceObj.MachineName;
			this.m_fullPathToServiceExecutable = windowsServiceObj.FullPathToServiceExecutable;

			this.m_name = windowsServiceObj.Name;
			this.m_displayName = windowsServiceObj.DisplayName;
			this.m_description = windowsServiceObj.Description;
			getQueryConfig();
		}

		/// <summary>
		/// Any failure, such as an unknown service name, is swallowed and replaced by an empty
		/// configuration, so m_queryConfig is not null after construction and ServiceAccountName
		/// then returns null.
		/// </summary>
		private void getQueryConfig()
		{
			try
			{
				m_queryConfig = Sage.DataMgmtCommon.Service.ServiceWrapper.GetQueryServiceConfig(Name);
			}
			catch (Exception)
			{
				m_queryConfig = new ServiceWrapper.QUERY_SERVICE_CONFIG();
			}
		}

		#endregion

		#region Properties

		public string MachineName
		{
			get { return this.m_machineName; }
		}

		public string FullPathToServiceExecutable
		{
			get { return this.m_fullPathToServiceExecutable; }
		}

		public System.Version ExecutableProductVersion
		{
			get 
			{ 
				try
				{
					return new System.Version(FileVersionInfo.GetVersionInfo(this.m_fullPathToServiceExecutable).ProductVersion);
				}
				catch(Exception)
				{
					return new Version();
				}
			}
		}

		public string Name
		{
			get { return this.m_name; }
		}

		public string Description
		{
			get { return this.m_description; }
		}

		public string DisplayName
		{
			get { return this.m_displayName; }
		}

		public string ServiceAccountName
		{
			get
			{
				if (this.m_queryConfig != null)
				{
					return this.m_queryConfig.lpServiceStartName;
				}

				return null;
			}
		}

		#endregion

		#region Attributes

		private string m_machineName;
		private string m_fullPathToServiceExecutable;

		private string m_name;
		private string m_displayName;
		private string m_description;

		private ServiceWrapper.QUERY_SERVICE_CONFIG m_queryConfig;

		#endregion
	}
}
