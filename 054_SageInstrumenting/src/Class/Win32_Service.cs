/*
 * Wraps one WMI service object, exposing its ParseValue-tagged properties and the control methods
 * StartService, StopService, PauseService, ResumeService, InterrogateService and ChangeStartMode.
 * State and StartMode turn the raw text held in m_state and m_startmode into enums, and the
 * control methods check those cached values to decide whether to act at all. Each method that does
 * invoke a WMI method calls Refresh right after it, then converts the returned object to
 * ChangeServiceStatus. It falls back to UnknownFailure when nothing was invoked or nothing came
 * back.
 */
using System;

using Sage.Parser;

namespace Sage.Instrumenting.Class
{
	public class Win32_Service : BaseWmiObject
	{
		/// <summary>
		/// Numeric result codes of the service control methods. A returned number is cast straight
		/// to this enum, so a value outside 0 to 24 yields an unnamed member rather than an error.
		/// Several members also serve as local answers when no WMI call is made.
		/// </summary>
		public enum ChangeServiceStatus : int
		{
			Success = 0,
			NotSupported = 1,
			AccessDenied = 2,
			DependentServicesRunning = 3,
			InvalidServiceControl = 4,
			ServiceCannotAcceptControl = 5,
			ServiceNotActive = 6,
			SeviceRequestTimeout = 7,
			UnknownFailure = 8,
			PathNotFound = 9,
			ServiceAlreadyRunning = 10,
			ServiceDatabaseLocked = 11,
			ServiceDependencyDeleted = 12,
			ServiceDependencyFailure = 13,
			ServiceDisabled = 14,
			ServiceLogonFailure = 15,
			ServiceMarkedForDeletion = 16,
			ServiceNoThread = 17,
			StatusCircularDependency = 18,
			StatusDuplicateName = 19,
			StatusInvalidName = 20,
			StatusInvalidParameter = 21,
			StatusInvalidServiceAccount = 22,
			StatusServiceExists = 23,
			ServiceAlreadyPaused = 24
		};

		/// <summary>
		/// Values run from 0 to 7 in declaration order; Unknown is also what State returns for any
		/// text it does not recognise.
		/// </summary>
		public enum ServiceState : int
		{
			Stopped = 0,
			StartPending,
			StopPending,
			Running,
			ContinuePending,
			PausePending,
			Paused,
			Unknown
		}

		/// <summary>
		/// Explicit codes 0 to 4; ChangeStartMode uses only the member names, which it sends as
		/// text.
		/// </summary>
		public enum ServiceStartMode : int
		{
			Boot		= 0,
			System		= 1,
			Auto		= 2,
			Manual		= 3,
			Disabled	= 4
		}

		/// <summary>
		/// Every instance is given a refresh delay of 2000 through the base class as soon as it is
		/// constructed.
		/// </summary>
		public Win32_Service(System.Management.ManagementObject mo) : base (mo)
		{
			SetRefreshDelay(2000);
		}

		[ParseValue]
		public bool AcceptPause
		{
			get { return m_acceptpause; }
			set { m_acceptpause = value; }
		}

		[ParseValue]
		public bool AcceptStop
		{
			get { return m_acceptstop; }
			set { m_acceptstop = value; }
		}

		[ParseValue]
		public string Caption
		{
			get { return m_caption; }
			set { m_caption = value; }
		}

		[ParseValue]
		public uint CheckPoint
		{
			get { return m_checkpoint; }
			set { m_checkpoint = value; }
		}

		[ParseValue]
		public string CreationClassName
		{
			get { return m_creationclassname; }
			set { m_creationclassname = value; }
		}

		[ParseValue]
		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		[ParseValue]
		public bool DesktopInteract
		{
			get { return m_desktopinteract; }
			set { m_desktopinteract = value; }
		}

		[ParseValue]
		public string DisplayName
		{
			get { return m_displayname; }
			set { m_displayname = value; }
		}

		[ParseValue]
		public string ErrorControl
		{
			get { return m_errorcontrol; }
			set { m_errorcontrol = value; }
		}

		[ParseValue]
		public uint ExitCode
		{
			get { return m_exitcode; }
			set { m_exitcode = value; }
		}

		[ParseValue]
		public DateTime InstallDate
		{
			get { return m_installdate; }
			set { m_installdate = value; }
		}

		[ParseValue]
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		[ParseValue]
		public string PathName
		{
			get { return m_pathname; }
			set { m_pathname = value; }
		}

		[ParseValue]
		public uint ProcessId
		{
			get { return m_processid; }
			set { m_processid = value; }
		}

		[ParseValue]
		public uint ServiceSpecificExitCode
		{
			get { return m_servicespecificexitcode; }
			set { m_servicespecificexitcode = value; }
		}

		[ParseValue]
		public string ServiceType
		{
			get { return m_servicetype; }
			set { m_servicetype = value; }
		}

		[ParseValue]
		public bool Started
		{
			get { return m_started; }
			set { m_started = value; }
		}

		[ParseValue]
		public string StartName
		{
			get { return m_startname; }
			set { m_startname = value; }
		}

		/// <summary>
		/// The raw start-mode text is kept here, tagged with the name StartMode, and is exposed
		/// only through the read-only enum property below.
		/// </summary>
		[ParseValue("StartMode")]
		private string m_startmode;
		public ServiceStartMode StartMode
		{
			get {
				// Auto is the starting value, so a null string or any text other than the five
				// listed, such as "Automatic", also comes back as Auto.
				ServiceStartMode mode = ServiceStartMode.Auto;

				switch (m_startmode)
				{
					case "Boot":
						mode = ServiceStartMode.Boot;
						break;
					case "System":
						mode = ServiceStartMode.System;
						break;
					case "Auto":
						mode = ServiceStartMode.Auto;
						break;
					case "Manual":
						mode = ServiceStartMode.Manual;
						break;
					case "Disabled":
						mode = ServiceStartMode.Disabled;
						break;
				}

				return mode;
			}
		}

		[ParseValue("State")]
		private string m_state;
		public ServiceState State 
		{
			get
			{
				// Starting from Unknown means null or unlisted text maps to Unknown. Matching is
				// exact and case-sensitive, so "running" also gives Unknown.
				ServiceState state = ServiceState.Unknown;

				switch (m_state)
				{
					case "Stopped":
						state = ServiceState.Stopped;
						break;
					case "Start Pending":
						state = ServiceState.StartPending;
						break;
					case "Stop Pending":
						state = ServiceState.StopPending;
						break;
					case "Running":
						state = ServiceState.Running;
						break;
					case "Continue Pending":
						state = ServiceState.ContinuePending;
						break;
					case "Pause Pending":
						state = ServiceState.PausePending;
						break;
					case "Paused":
						state = ServiceState.Paused;
						break;
					case "Unknown":
						state = ServiceState.Unknown;
						break;
				}

				return state;
			}
		}

		[ParseValue]
		public string Status
		{
			get { return m_status; }
			set { m_status = value; }
		}

		[ParseValue]
		public string SystemCreationClassName
		{
			get { return m_systemcreationclassname; }
			set { m_systemcreationclassname = value; }
		}

		[ParseValue]
		public string SystemName
		{
			get { return m_systemname; }
			set { m_systemname = value; }
		}

		[ParseValue]
		public uint TagId
		{
			get { return m_tagid; }
			set { m_tagid = value; }
		}

		[ParseValue]
		public uint WaitHint
		{
			get { return m_waithint; }
			set { m_waithint = value; }
		}

		public ChangeServiceStatus ChangeStartMode(ServiceStartMode newStartMode)
		{
			// Enum ToString gives the member name, so Manual sends "Manual"; only Auto is
			// rewritten, to "Automatic", before being passed as the single argument.
			string strStartMode = newStartMode.ToString();
			if (newStartMode == ServiceStartMode.Auto)
				strStartMode = "Automatic";

			bool bMethodInvoked = false;
			object oInvoked = InvokeMethod("ChangeStartMode", new object [] { strStartMode }, out bMethodInvoked);

			// refresh so that mathods are always in sync
			Refresh();

			if ((bMethodInvoked == true) && (oInvoked != null))
			{
				// Convert.ToUInt32 accepts whatever numeric type comes back, so a returned 2
				// becomes AccessDenied. The same conversion recurs in every control method below.
				return (ChangeServiceStatus)(System.Convert.ToUInt32(oInvoked));
			}
			else
			{
				return ChangeServiceStatus.UnknownFailure;
			}
		}

		/// <summary>
		/// Unlike the other control methods, this one makes no State or Accept check, so the WMI
		/// method is always attempted.
		/// </summary>
		public ChangeServiceStatus InterrogateService()
		{
			bool bMethodInvoked = false;
			object oInvoked = InvokeMethod("InterrogateService", null, out bMethodInvoked);

			// refresh so that mathods are always in sync
			Refresh();

			if ((bMethodInvoked == true) && (oInvoked != null))
			{
				return (ChangeServiceStatus)(System.Convert.ToUInt32(oInvoked));
			}
			else
			{
				return ChangeServiceStatus.UnknownFailure;
			}
		}

		public ChangeServiceStatus StartService()
		{
			// State is re-derived from the cached m_state on each read, so these checks reflect
			// the last fetched text, not a live query. A Running or StartPending service counts as
			// already started and returns Success without any invocation.
			if ((State == ServiceState.Running) || (State == ServiceState.StartPending))
			{
				return ChangeServiceStatus.Success;
			}

			// Only Stopped or StopPending reach the WMI call; Paused, PausePending,
			// ContinuePending and Unknown return UnknownFailure without touching the service.
			if ((State != ServiceState.Stopped) && (State != ServiceState.StopPending))
			{
				return ChangeServiceStatus.UnknownFailure;
			}
			else
			{
				bool bMethodInvoked = false;
				object oInvoked = InvokeMethod("StartService", null, out bMethodInvoked);

				// refresh so that mathods are always in sync
				Refresh();

				if ((bMethodInvoked == true) && (oInvoked != null))
				{
					return (ChangeServiceStatus)(System.Convert.ToUInt32(oInvoked));
				}
				else
				{
					return ChangeServiceStatus.UnknownFailure;
				}
			}
		}

		public ChangeServiceStatus StopService()
		{
			// This is checked before State, so a service that does not accept stop returns
			// NotSupported even when it is already Stopped.
			if (AcceptStop == false)
			{
				return ChangeServiceStatus.NotSupported;
			}

			// Stopped or StopPending returns Success without a call. Running, StartPending, Paused
			// and PausePending go on to StopService, while ContinuePending and Unknown give
			// UnknownFailure.
			if ((State == ServiceState.Stopped) || (State == ServiceState.StopPending))
			{
				return ChangeServiceStatus.Success;
			}
			else if ((State != ServiceState.Running) &&
					(State != ServiceState.StartPending) &&
					(State != ServiceState.Paused) &&
					(State != ServiceState.PausePending))
			{
				return ChangeServiceStatus.UnknownFailure;
			}
			else
			{
				bool bMethodInvoked = false;;
				object oInvoked= InvokeMethod("StopService", null, out bMethodInvoked);

				// refresh so that mathods are always in sync
				Refresh();

				if ((bMethodInvoked == true) && (oInvoked != null))
				{
					return (ChangeServiceStatus)(System.Convert.ToUInt32(oInvoked));
				}
				else
				{
					return ChangeServiceStatus.UnknownFailure;
				}
			}
		}

		public ChangeServiceStatus PauseService()
		{
			// AcceptPause is tested first, so NotSupported takes precedence over every state
			// check.
			if (AcceptPause == false)
			{
				return ChangeServiceStatus.NotSupported;
			}

			// Paused or PausePending is treated as already done. Only Running or StartPending go
			// on to PauseService, so a Stopped service yields UnknownFailure.
			if ((State == ServiceState.Paused) || (State == ServiceState.PausePending))
			{
				return ChangeServiceStatus.Success;
			}
			else if ((State != ServiceState.Running) && (State != ServiceState.StartPending))
			{
				return ChangeServiceStatus.UnknownFailure;
			}
			else
			{
				bool bMethodInvoked = false;
				object oInvoked = InvokeMethod("PauseService", null, out bMethodInvoked);

				// refresh so that mathods are always in sync
				Refresh();

				if ((bMethodInvoked == true) && (oInvoked != null))
				{
					return (ChangeServiceStatus)(System.Convert.ToUInt32(oInvoked));
				}
				else
				{
					return ChangeServiceStatus.UnknownFailure;
				}
			}
		}

		public ChangeServiceStatus ResumeService()
		{
			// Only a Paused service is resumed; PausePending, Running and every other state return
			// UnknownFailure with no call made.
			if (State != ServiceState.Paused)
			{
				return ChangeServiceStatus.UnknownFailure;
			}
			else
			{
				bool bMethodInvoked = false;
				object oInvoked = InvokeMethod("ResumeService", null, out bMethodInvoked);

				// refresh so that mathods are always in sync
				Refresh();

				if ((bMethodInvoked == true) && (oInvoked != null))
				{
					return (ChangeServiceStatus)(System.Convert.ToUInt32(oInvoked));
				}
				else
				{
					return ChangeServiceStatus.UnknownFailure;
				}
			}
		}

		private bool m_acceptpause;
		private bool m_acceptstop;
		private string m_caption;
		private uint m_checkpoint;
		private string m_creationclassname;
		private string m_description;
		private bool m_desktopinteract;
		private string m_displayname;
		private string m_errorcontrol;
		private uint m_exitcode;
		private DateTime m_installdate;
		private string m_name;
		private string m_pathname;
		private uint m_processid;
		private uint m_servicespecificexitcode;
		private string m_servicetype;
		private bool m_started;
		private string m_startname;
		private string m_status;
		private string m_systemcreationclassname;
		private string m_systemname;
		private uint m_tagid;
		private uint m_waithint;
	}
}
