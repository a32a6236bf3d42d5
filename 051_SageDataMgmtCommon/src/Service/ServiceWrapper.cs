/*
 * Reaches the advapi32 service-control functions through P/Invoke and uses them to read a
 * service's stored configuration. GetQueryServiceConfig opens the local service control manager,
 * then opens the named service with query access. It has QueryServiceConfig fill an unmanaged
 * buffer and copies that buffer into a QUERY_SERVICE_CONFIG object before freeing it. A failure at
 * any of these steps throws ExternalException. The nested enums type the numeric service type,
 * start type and error-control fields of that configuration.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.DataMgmtCommon.Service
{
	/// <summary>
	/// Interop accessor for the Windows Service management routines.
	/// </summary>
	public class ServiceWrapper
	{
		#region Constants

		/// <summary>
		/// Manager access requested when opening the service control manager in
		/// GetQueryServiceConfig; connecting is all that OpenService needs.
		/// </summary>
		private const int SC_MANAGER_CONNECT = 0x0001;

		private const UInt32 SERVICE_NO_CHANGE = 0xffffffff;
		
		private const uint SERVICE_QUERY_CONFIG = 0x0001;
		private const uint SERVICE_CHANGE_CONFIG = 0x0002;
		private const uint SERVICE_QUERY_STATUS = 0x0004;
		private const uint SERVICE_ENUMERATE_DEPENDENTS = 0x0008;
		private const uint SERVICE_START = 0x0010;
		private const uint SERVICE_STOP = 0x0020;
		private const uint SERVICE_PAUSE_CONTINUE = 0x0040;
		private const uint SERVICE_INTERROGATE = 0x0080;
		private const uint SERVICE_USER_DEFINED_CONTROL = 0x0100;

		private const uint STANDARD_RIGHTS_REQUIRED = 0xF0000;

		/// <summary>
		/// Full access is the OR of the standard required rights with every service-specific bit
		/// listed above.
		/// </summary>
		private const uint SERVICE_ALL_ACCESS =
			STANDARD_RIGHTS_REQUIRED | 
			SERVICE_QUERY_CONFIG | 
			SERVICE_CHANGE_CONFIG | 
			SERVICE_QUERY_STATUS | 
			SERVICE_ENUMERATE_DEPENDENTS | 
			SERVICE_START | 
			SERVICE_STOP | 
			SERVICE_PAUSE_CONTINUE | 
			SERVICE_INTERROGATE | 
			SERVICE_USER_DEFINED_CONTROL;

		#endregion

		#region Service Types

		/// <summary>
		/// Bit values that a service can combine, e.g. Win32OwnProcess | InteractiveProcess gives
		/// 0x110, which has no named member of its own.
		/// </summary>
		public enum ServiceType : uint
		{
			FileSystemDriver = 0x00000002, 
			KernelDriver = 0x00000001, 
			Win32OwnProcess = 0x00000010, 
			ShareProcess = 0x00000020, 
			InteractiveProcess = 0x00000100,
		};

		/// <summary>
		/// Typed view of dwStartType; e.g. a stored value of 3 reads as DemandStart, a service
		/// started only on request.
		/// </summary>
		public enum StartupType : uint
		{
			BootStart = 0x00000000, 
			SystemStart = 0x00000001, 
			AutoStart = 0x00000002, 
			DemandStart = 0x00000003, 
			Disabled = 0x00000004,
		};

		public enum ErrorControl : uint
		{
			Ignore = 0x00000000, 
			Normal = 0x00000001, 
			Severe = 0x00000002, 
			Critical = 0x00000003,
		};

		#endregion

		#region Interop routines

		/// <summary>
		/// SetLastError lets the Win32 error code of a failed call be read afterwards with
		/// Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		static extern bool QueryServiceConfig(
			IntPtr hService, 
			IntPtr intPtrQueryConfig, 
			uint cbBufSize, 
			out uint pcbBytesNeeded);

		/// <summary>
		/// Windows service configuration settings.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class QUERY_SERVICE_CONFIG
		{
			/// <summary>
			/// Sequential layout keeps the fields in native order; PtrToStructure reads the U4
			/// fields as four-byte integers and turns each LPWStr pointer into a managed string.
			/// </summary>
			[MarshalAs(UnmanagedType.U4)]
			public ServiceType dwServiceType;
			[MarshalAs(UnmanagedType.U4)]
			public StartupType dwStartType;
			[MarshalAs(UnmanagedType.U4)]
			public ErrorControl dwErrorControl;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string lpBinaryPathName;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string lpLoadOrderGroup;
			[MarshalAs(UnmanagedType.U4)]
			public uint dwTagID;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string lpDependencies;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string lpServiceStartName;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string lpDisplayName;
		}

		/// <summary>
		/// Opens a Service Manager.
		/// </summary>
		[DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		static extern IntPtr OpenSCManager(
			string lpMachineName,
			string lpDatabaseName,
			uint dwDesiredAccess);

		/// <summary>
		/// Opens a service handle.
		/// </summary>
		[DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		static extern IntPtr OpenService(
			IntPtr hSCManager,
			string lpServiceName,
			uint dwDesiredAccess);

		/// <summary>
		/// Changes the configuration of a service.
		/// </summary>
		[DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		static extern bool ChangeServiceConfig(
			IntPtr hService,
			uint nServiceType,
			uint nStartType,
			uint nErrorControl,
			string lpBinaryPathName,
			string lpLoadOrderGroup,
			IntPtr lpdwTagId,
			string lpDependencies,
			string lpServiceStartName,
			string lpPassword,
			string lpDisplayName);
		#endregion

		#region Service Management

		/// <summary>
		/// Queries a service configuration.
		/// </summary>
		/// <returns></returns>
		static public ServiceWrapper.QUERY_SERVICE_CONFIG GetQueryServiceConfig(string serviceName)
		{
			// Null machine and database names select the active services database on the local
			// computer.
			IntPtr service_manager = ServiceWrapper.OpenSCManager(
				null,
				null,
				(uint)ServiceWrapper.SC_MANAGER_CONNECT);
			// IntPtr.Zero is how the Win32 open calls report failure; the thrown message carries
			// no error code.
			if (service_manager == IntPtr.Zero)
			{
				throw new ExternalException("Error OpenSCManager\n");
			}

			// Only SERVICE_QUERY_CONFIG is requested, which is all that QueryServiceConfig needs
			// on the handle.
			IntPtr hService = ServiceWrapper.OpenService(service_manager, serviceName, ServiceWrapper.SERVICE_QUERY_CONFIG);
			if (hService == IntPtr.Zero)
			{
				throw new ExternalException("Error OpenService\n");
			}

			uint pcbBytesNeeded = 0;
			// A fixed 4096-byte buffer; a failed query, such as a configuration larger than the
			// buffer, throws.
			const int cbBufSize = 1024 * 4;
			IntPtr intPtrQueryConfig = Marshal.AllocHGlobal(cbBufSize);

			if (!ServiceWrapper.QueryServiceConfig(
				hService, 
				intPtrQueryConfig, 
				cbBufSize, 
				out pcbBytesNeeded))
			{
				// Freed here because the throw skips the free that follows the copy below.
				Marshal.FreeHGlobal(intPtrQueryConfig);
				throw new ExternalException("Error QueryServiceConfig\n");
			}

			ServiceWrapper.QUERY_SERVICE_CONFIG queryConfig = new ServiceWrapper.QUERY_SERVICE_CONFIG();
			// Copies the fixed fields and the text the string pointers refer to into managed
			// memory, which is why the unmanaged buffer can be released on the next line.
			Marshal.PtrToStructure(intPtrQueryConfig, queryConfig);
			Marshal.FreeHGlobal(intPtrQueryConfig);
			return queryConfig;
		}

		#endregion
	}
}
