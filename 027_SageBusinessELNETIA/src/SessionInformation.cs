using System;
using System.Runtime.InteropServices;
using Sage.Data.ELNETIA;
using Sage.Diagnostics;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// The Sage.Business.ELNETIA.SessionInformation class integrates the Business.ELNETIA component with SSPC clients.
    /// Use the SessionInformation class in SSPC client code to retrieve and make changes to the ELNETIA session.
    /// </summary>
    [Guid("26BD34ED-784E-4136-9048-F8CF84AA224F")]
    [ProgId("Sage.Business.ELNETIA.SessionInformation")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class SessionInformation : ISessionInformation
    {
        /// <summary>
        /// Stays null until Initialize succeeds; every property reads through this one field, so
        /// all values come from the same session.
        /// </summary>
        private ELNETIASession _session;

        /// <summary>
        /// Constructor
        /// </summary>
        public SessionInformation()
        {
            _session = null;
        }

        /// <summary>
        /// Responsible for setting initial values of the properties of the ISessionInformation object.
        /// Must be called before properties of the ISessionInformation object can be read. Exposed via
        /// ISessionInformation interface so allow to be callable via late binding.
        /// </summary>
        public void Initialize()
        {
            try
            {
                // Guarding on null makes repeated calls harmless: once a session is held, later
                // calls keep that same instance and never ask the factory again.
                if (_session == null)
                {
                    ELNETIASessionFactory sessionFactory = new ELNETIASessionFactory();
                    // The "as" cast yields null when the factory returns something other than a
                    // ELNETIASession; _session then stays null and the next property read calls
                    // Initialize again.
                    _session = sessionFactory.GetSession() as ELNETIASession;
                }
            }
            catch (Exception ex)
            {
                // Exception has occurred.  Log it and rethrow as it is fatal.
                EventLogger.LogException(ex);

                // A failed session open is logged to the event log and then surfaced to the
                // caller; _session stays null, so a later property read tries again.
                throw ex;
            }

        }

        /// <summary>
        /// Returns the unique id of the ELNETIA Application.
        /// </summary>
        public string ApplicationName
        {
            get
            {
                // Lazily read the value
                if (_session == null)
                {
                    // The first property read opens the session, so late-bound clients need not
                    // call Initialize themselves.
                    Initialize();
                }

                return _session.ApplicationName;
            }
        }

        /// <summary>
        /// Returns the unique id of the ELNETIA Company.
        /// </summary>
        public string Company
        {
            get
            {
                // Lazily read the value
                if (_session == null)
                {
                    Initialize();
                }

                return _session.Company;
            }
        }

        /// <summary>
        /// Returns the folder where the ELNETIA Company Data Model is installed.
        /// </summary>
        public string CompanyDataFolder
        {
            get
            {
                // Lazily read the value
                if (_session == null)
                {
                    Initialize();
                }

                return _session.CompanyDataFolder;
            }
        }

        /// <summary>
        /// Returns the Folder unique id of the ELNETIA Application.
        /// </summary>
        public string CompanyDataFolderId
        {
            get
            {
                // Lazily read the value
                if (_session == null)
                {
                    Initialize();
                }

                return _session.CompanyDataFolderId;
            }
        }

        /// <summary>
        /// Returns the Company unique id of the ELNETIA Application.
        /// </summary>
        public string CompanyId
        {
            get
            {
                // Lazily read the value
                if (_session == null)
                {
                    Initialize();
                }

                return _session.CompanyId;
            }
        }

        /// <summary>
        /// The current connected state of the session.
        /// </summary>
        public SessionConnectedState ConnectionState
        {
            get
            {
                // Lazily read the value
                if (_session == null)
                {
                    Initialize();
                }

                // Translates the session's own enum into the COM-visible SessionConnectedState, so
                // clients never depend on the ELNETIASession type.
                switch (_session.ConnectionState)
                {
                    case ELNETIASession.ConnectedState.Disconnected:
                        return SessionConnectedState.Disconnected;
                    case ELNETIASession.ConnectedState.Connected:
                        return SessionConnectedState.Connected;
                    case ELNETIASession.ConnectedState.Failed:
                        return SessionConnectedState.Failed;
                    // Any connection state not matched above is reported to COM clients as
                    // Disconnected, so a client never receives a value outside
                    // SessionConnectedState.
                    default:
                        return SessionConnectedState.Disconnected;
                }
            }
        }

        /// <summary>
        /// Returns the password of the current logged on user.
        /// </summary>
        public string Password
        {
            get
            {
                // Lazily read the value
                if (_session == null)
                {
                    Initialize();
                }

                // Returns the logged-on user's password as the session holds it, to any COM client
                // that can create this object.
                return _session.Password;
            }
        }

        /// <summary>
        /// Returns the user login name of the currently logged on user.
        /// </summary>
        public string UserName
        {
            get
            {
                // Lazily read the value
                if (_session == null)
                {
                    Initialize();
                }

                return _session.UserName;
            }
        }
    }
}
