using System;

using Sage.Parser;

namespace Sage.Instrumenting.Class
{
	/// <summary>
	/// Wraps one Win32_Share instance; once Delete succeeds every property getter and method throws
	/// InvalidOperationException.
	/// </summary>
	public class Win32_Share : BaseWmiObject
	{
		#region public enumerations

		/// <summary>
		/// MethodStatus is a bit flag enumeration of potential return values from the share methods.  The values are defined by
		/// Microsoft's Win32_Share Provider.
		/// </summary>
		[Flags]
		public enum MethodStatus : uint
		{
			/// <summary>
			/// The operation completed successfully.
			/// </summary>
			Success = 0,

			AccessDenied = 2,

			UnknownFailure = 8,

			/// <summary>
			/// The share name is invalid because the specified path does not exist or access was denied by the server.
			/// </summary>
			InvalidName = 9,

			InvalidLevel = 10,

			InvalidParameter = 21,

			/// <summary>
			/// A share with this name exists already.
			/// </summary>
			DuplicateShare = 22,

			RedirectedPath = 23,

			UnknownDevice = 24,

			NetNameNotFound = 25
		}

		/// <summary>
		/// ShareAccessMask is a bit flag enumeration that represents the value of a share's AccessMask.
		/// </summary>
		[Flags]
		public enum ShareAccessMask : uint
		{
			FileListDirectory		= 0x00000001,

			FileAddFile				= 0x00000002,

			FileAddSubdirectory		= 0x00000004,

			FileReadExtendedAttr	= 0x00000008,

			FileWriteExtendedAttr	= 0x00000010,

			FileTraverse			= 0x00000020,

			FileDeleteChild			= 0x00000040,

			FileReadAttr			= 0x00000080,

			FileWriteAttr			= 0x00000100,

			Delete					= 0x00010000,

			ReadControl				= 0x00020000,

			WriteDAC				= 0x00040000,

			WriteOwner				= 0x00080000,

			Synchronize				= 0x00100000
		}

		/// <summary>
		/// ShareType is a bit flag enumeration that represents the value of a share's Type property.
		/// </summary>
		[Flags]
		public enum ShareType : uint
		{
			/// <summary>
			/// This is a disk drive.
			/// </summary>
			DiskDrive	= 0x00000000,

			/// <summary>
			/// This is a printer queue.
			/// </summary>
			PrintQueue				= 0x00000001,

			/// <summary>
			/// This is a device.
			/// </summary>
			Device					= 0x00000002,

			/// <summary>
			/// This is IPC.
			/// </summary>
			IPC						= 0x00000003,

			/// <summary>
			/// This is an administrative disk drive.  The share is computed by adding $ to the disk drive letter.  For example, if disk drive letter is 'D',
			/// then the share is 'D$'.
			/// </summary>
			DiskDriveAdmin		= 0x80000000,

			/// <summary>
			/// This is an administrative printer queue.  The share is computed by adding $ to the printer name.
			/// </summary>
			PrintQueueAdmin		= 0x80000001,

			/// <summary>
			/// This is an administrative device.  The share is computed by adding $ to the device name.
			/// </summary>
			DeviceAdmin			= 0x80000002,

			/// <summary>
			/// This is an administrative IPC.
			/// </summary>
			IPCAdmin				= 0x80000003
		}

		#endregion

		#region public static methods

		/// <summary>
		/// Maps a share type to its localized display name; combinations not listed get the Unknown
		/// name.
		/// </summary>
		public static string GetShareTypeName(ShareType shareType)
		{
			string name = "";

			switch (shareType)
			{
				case ShareType.Device:
					name = Sage.Instrumenting.Resources.Instrumenting.ShareType_Device;
					break;
				case ShareType.DiskDrive:
					name = Sage.Instrumenting.Resources.Instrumenting.ShareType_DiskDrive;
					break;
				case ShareType.IPC:
					name = Sage.Instrumenting.Resources.Instrumenting.ShareType_IPC;
					break;
				case ShareType.PrintQueue:
					name = Sage.Instrumenting.Resources.Instrumenting.ShareType_PrintQueue;
					break;
				case ShareType.DeviceAdmin:
					name = Sage.Instrumenting.Resources.Instrumenting.ShareType_DeviceAdmin;
					break;
				case ShareType.DiskDriveAdmin:
					name = Sage.Instrumenting.Resources.Instrumenting.ShareType_DiskDriveAdmin;
					break;
				case ShareType.IPCAdmin:
					name = Sage.Instrumenting.Resources.Instrumenting.ShareType_IPCAdmin;
					break;
				case ShareType.PrintQueueAdmin:
					name = Sage.Instrumenting.Resources.Instrumenting.ShareType_PrintQueueAdmin;
					break;
				default:
					name = Sage.Instrumenting.Resources.Instrumenting.ShareType_Unknown;
					break;
			}

			return name;
		}

		#endregion

		#region public constructors

		/// <summary>
		/// The constructor.  The ManagementObject constructor is called to parse out any properties that are returned from a WMI search.  Only values
		/// that are marked with the ParseValueAttribute attribute are parsed.
		/// </summary>
		/// <param name="mo"></param>
		public Win32_Share(System.Management.ManagementObject mo) : base(mo)
		{
		}

		#endregion

		#region public properties

		/// <summary>
		/// Getters call checkDeleteStatus so a deleted share cannot be read; setters skip it so
		/// parsing can fill the fields.
		/// </summary>
		[ParseValue]
		public uint AccessMask
		{
			get
			{
				checkDeleteStatus();

				return m_accessmask;
			}
			set { m_accessmask = value; }
		}

		[ParseValue]
		public bool AllowMaximum
		{
			get
			{
				checkDeleteStatus();

				return m_allowmaximum;
			}
			set { m_allowmaximum = value; }
		}

		[ParseValue]
		public string Caption
		{
			get
			{
				checkDeleteStatus();

				return m_caption;
			}
			set { m_caption = value; }
		}

		[ParseValue]
		public string Description
		{
			get
			{
				checkDeleteStatus();

				return m_description;
			}
			set { m_description = value; }
		}

		[ParseValue]
		public DateTime InstallDate
		{
			get
			{
				checkDeleteStatus();

				return m_installdate;
			}
			set { m_installdate = value; }
		}

		[ParseValue]
		public uint MaximumAllowed
		{
			get
			{
				checkDeleteStatus();

				return m_maximumallowed;
			}
			set { m_maximumallowed = value; }
		}

		[ParseValue]
		public string Name
		{
			get
			{
				checkDeleteStatus();

				return m_name;
			}
			set { m_name = value; }
		}

		[ParseValue]
		public string Path
		{
			get
			{
				checkDeleteStatus();

				return m_path;
			}
			set { m_path = value; }
		}

		[ParseValue]
		public string Status
		{
			get
			{
				checkDeleteStatus();

				return m_status;
			}
			set { m_status = value; }
		}

		[ParseValue]
		public ShareType Type
		{
			get
			{
				checkDeleteStatus();

				return m_type;
			}
			set { m_type = value; }
		}

		#endregion

		#region public methods

		/// <summary>
		/// Returns 0 when the method could not be invoked or returned nothing, which is
		/// indistinguishable from an empty mask.
		/// </summary>
		public uint GetAccessMask()
		{
			checkDeleteStatus();

			bool bMethodInvoked = false;
			object oInvoked = InvokeMethod("GetAccessMask", null, out bMethodInvoked);

			if ((bMethodInvoked == true) && (oInvoked != null))
			{
				// A direct unbox, so the provider must return a boxed uint or this throws.
				return (uint)oInvoked;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Delete attempts to delete the share.  If the deletion is successful, the share is no longer usable and
		/// any attempts to fetch  properties after a successful deletion will fail and throw an exception.
		/// </summary>
		/// <returns></returns>
		public Win32_Share.MethodStatus Delete()
		{
			// Deleting twice throws here instead of invoking the provider again.
			checkDeleteStatus();

			bool bMethodInvoked = false;
			object oInvoked = InvokeMethod("Delete", null, out bMethodInvoked);

			if ((bMethodInvoked == true) && (oInvoked != null))
			{
				// Only a successful deletion marks the object deleted; a failed one leaves it
				// usable.
				if ((Win32_Share.MethodStatus)oInvoked == MethodStatus.Success)
			    {
					m_hasBeenDeleted = true;
			    }
				return (Win32_Share.MethodStatus)oInvoked;
			}
			else
			{
				return Win32_Share.MethodStatus.UnknownFailure;
			}
		}

		/// <summary>
		/// Is the permission supported by this specific share?
		/// </summary>
		/// <param name="maskToCheck"></param>
		/// <returns></returns>
		public bool IsSupported(ShareAccessMask maskToCheck)
		{
			checkDeleteStatus();

			// Tests against the access mask that the share's GetAccessMask method returns.
			return IsSupported(GetAccessMask(), maskToCheck);
		}

		/// <summary>
		/// This is an overload of IsSupported( ShareAccessMask ).  It takes an access mask value and tests
		/// the permission against it.  All of the IsSupport( ShareAccessMask ) calls are forwarded to this method.
		/// </summary>
		/// <param name="accessMaskValue"></param>
		/// <param name="maskToCheck"></param>
		/// <returns></returns>
		public bool IsSupported(uint accessMaskValue, ShareAccessMask maskToCheck)
		{
			checkDeleteStatus();

			// True only when every bit of maskToCheck is present; for example value 0x3 with mask
			// 0x1 is true, with mask 0x4 false.
			return ((accessMaskValue & (uint)maskToCheck) == ((uint)maskToCheck));
		}

		/// <summary>
		/// This returns the display name of the share's type.
		/// </summary>
		/// <returns></returns>
		public string GetShareTypeStr()
		{
			checkDeleteStatus();

			return GetShareTypeName(Type);
		}

		#endregion

		#region private methods

		private void checkDeleteStatus()
		{
			if (m_hasBeenDeleted == true)
			{
				throw new System.InvalidOperationException("Share has already been deleted.");
			}
		}

		#endregion

		#region private members

		private bool m_hasBeenDeleted;

		private uint m_accessmask;
		private bool m_allowmaximum;
		private string m_caption;
		private string m_description;
		private DateTime m_installdate;
		private uint m_maximumallowed;
		private string m_name;
		private string m_path;
		private string m_status;
		private ShareType m_type;

		private uint m_supportedAccessMask;
		#endregion
	}
}
