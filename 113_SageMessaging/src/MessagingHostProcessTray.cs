using System;
using System.Windows.Forms;
using Sage.Diagnostics;
using Sage.Activation;
using Microsoft.Win32;
using Sage.Configuration;
using System.Threading;

namespace Sage.Messaging
{
    internal sealed class MessagingHostProcessTray : System.Windows.Forms.ApplicationContext
    {
        /// <summary>
        /// The name is machine-wide for the session, so a second launch by the same user finds it
        /// already created and quits.
        /// </summary>
        private static readonly string SINGLE_INSTANCE_MTX = "_TSMessagingHostProcess3_";

        private readonly string _hostId = Guid.NewGuid().ToString();

        private RemoteHost _remoteHost;
        private static Mutex _singleInstanceMtx = null;
        private static Mutex _hostReadyMtx = null;
        private static string _controllerId;

        /// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
        private static void Main(string[] args)
        {
            if (IsOnlyInstance)
            {
                string controllerId = string.Empty;

                // An optional first argument ties the ready signal to one controller; without it a
                // fresh id is used that no controller will be waiting on.
                if (args.Length > 0)
                {
                    controllerId = args[0];
                }
                else
                {
                    controllerId = Guid.NewGuid().ToString();
                }

                try
                {
                    Application.Run(new MessagingHostProcessTray(controllerId));
                }
                catch (Exception e)
                {
                    EventLogger.WriteMessage("MessageHostProcess", e.Message, MessageType.Error);
                }
            }
        }

        internal MessagingHostProcessTray(string controllerId)
        {
            _controllerId = controllerId;

            // Publishing comes before the ready signal so that, once the controller sees it, the
            // registry value and remote host are already in place.
            Publish();
            NotifyHostReady();

            VerboseTrace.WriteLine(this, Strings.HostReady);

            // This blocks the constructor until the controller exits, so Application.Run never
            // starts a message loop in the normal path.
            PollForController();
            DoExit();
        }

        /// <summary>
        /// Create a named mutex to indicate to MessagingHostProcessController that the host is Ready
        /// </summary>
        private void NotifyHostReady()
        {
            string hostReadyMutexName = string.Format("_HostStarted:{0}", _controllerId);
            // If another process still holds this name, keep retrying every 50 ms until this
            // process is the one that creates it.
            while (true)
            {
                bool mtxCreated = false;
                _hostReadyMtx = new Mutex(false, hostReadyMutexName, out mtxCreated);
                if (mtxCreated)
                {
                    break;
                }

                _hostReadyMtx.Close();
                _hostReadyMtx = null;
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Close the mutex to indicate to MessagingHostProcessController that the host process is exiting
        /// </summary>
        private void NotifyHostExit()
        {
            if (_hostReadyMtx != null)
            {
                _hostReadyMtx.Close();
                _hostReadyMtx = null;
            }
        }

        /// <summary>
        /// Poll for the MessagingHostProcessController mutex. The mutex will no longer exist
        /// when the MessagingHostProcessController exits.
        /// </summary>
        private void PollForController()
        {
            while (true)
            {
                bool mtxCreated = false;
                // Being able to create the mutex means no one else holds it, which is taken as the
                // controller having exited.
                Mutex mtx = new Mutex(false, MessagingHostProcessController.HOST_PROCESS_MTX, out mtxCreated);
                // The probe handle is closed at once so this process never keeps the controller's
                // name alive itself.
                mtx.Close();
                mtx = null;

                if (mtxCreated)
                {
                    break;
                }

                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// The MessagingHostProcessController mutex indicated that the controller has exited.
        /// It is time for the host to cleanup and exit.
        /// </summary>
        private void DoExit()
        {
            //unregister our CAO
            UnPublish();

            //close our mutex
            _singleInstanceMtx.Close();

            //Notify the controller that we are exiting
            NotifyHostExit();

            VerboseTrace.WriteLine(this, "Exiting TSMessagingHostProcess");

            // Ends the process directly because the constructor never returns to a running message
            // loop.
            Environment.Exit(Environment.ExitCode);
        }

        private void Publish()
        {
            PublishHostId();
            _remoteHost = new RemoteHost("TSMessagingHostProcess", _hostId);
            _remoteHost.Configure();
        }

        private void UnPublish()
        {
            _remoteHost.UnConfigure();
            UnPublishHostId();
        }

        /// <summary>
        /// store the Server Activated GUID so that the client app can get instance by GUID
        /// </summary>
        private void PublishHostId()
        {
            // Per-user registry, so each user's controller reads its own host id.
            RegistryHelper registry = new RegistryHelper(RegistryHive.CurrentUser, MessagingHostProcessController.HOST_ID_KEY);
            registry.SetKeyValue("TSMessagingHostProcess3", _hostId);
        }

        /// <summary>
        /// Cleanup Host Id from the registry
        /// </summary>
        private void UnPublishHostId()
        {
            RegistryHelper registry = new RegistryHelper(RegistryHive.CurrentUser, MessagingHostProcessController.HOST_ID_KEY);
            registry.DeleteKeyValue("TSMessagingHostProcess3");
        }

        private static bool IsOnlyInstance
        {
            get
            {
                bool mtxCreated = false;
                // The mutex is kept open for the life of the process; closing it only when it was
                // not created leaves the first instance holding the name.
                _singleInstanceMtx = new Mutex(false, SINGLE_INSTANCE_MTX, out mtxCreated);
                if (!mtxCreated)
                {
                    _singleInstanceMtx.Close();
                }
                return (mtxCreated);
            }
        }
    }
}
