/*
 * Runs as a Windows service that hosts the RemotePrint WCF service while the service is running.
 * OnStart reads the start arguments, and when the first one is -i it launches a background thread.
 * That thread checks the SQL Server instance file, the connection and the configuration database,
 * then calls GetServerForRemotePrint. The host opens without waiting for that thread. OnStop
 * closes the host that OnStart stored in the static field.
 */
using RemotePrintWCFService;

using Sage.BISQL;
using Sage.BISQL.SecuredAccounts;
using Sage.SQL;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading;

namespace RemotePrintWindowsService
{
    public class SageRemotePrint : ServiceBase
    {
        /// <summary>
        /// Static and shared between OnStart and OnStop, and null whenever no host is open.
        /// </summary>
        internal static ServiceHost myServiceHost = null;

        private IContainer components;

        public SageRemotePrint()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on a new thread so OnStart returns without waiting on the database checks. Each
        /// failed check logs one Error event and ends the thread without retrying.
        /// </summary>
        private void InitializeRemotePrintLogin()
        {
            new Thread(delegate ()
            {
                // A background thread does not keep the process alive, so stopping the service
                // does not wait for these checks to finish.
                Thread.CurrentThread.IsBackground = true;

                string configPath = Server_Extensions.GetSage300ELNETIAInstanceFileName();
                if (!File.Exists(configPath))
                {
                    Logging.ReportingEventSource.Log.Error("SageRemotePrint", "InitializeRemotePrintLogin", "SQL Server Instance File does not exist.");
                    return;
                }

                // The instance name is read and a connection tried only after the instance file is
                // known to exist.
                string instanceName = Server_Extensions.GetSage300ELNETIAInstanceName();
                Server server = new Server(instanceName);
                if (!server.IsConnectionPossible(60))
                {
                    Logging.ReportingEventSource.Log.Error("SageRemotePrint", "InitializeRemotePrintLogin", "Could not connect to " + instanceName + ".");
                    return;
                }

                // test whether we can access the configuration database
                if (!Server_Extensions.IsConfigurationDatabaseComplete(server))
                {
                    Logging.ReportingEventSource.Log.Error("SageRemotePrint", "InitializeRemotePrintLogin", "Configuration database is not ready on " + instanceName + ".");
                    return;
                }

                // Reached only when all three checks pass.
                SecuredAccountManager.GetServerForRemotePrint(instanceName);
            }).Start();
        }

        protected override void OnStart(string[] args)
        {
            ProcessArguments(args);

            // Closes any host left from an earlier start, so two hosts never listen at once.
            if (myServiceHost != null)
            {
                myServiceHost.Close();
            }

            myServiceHost = new ServiceHost(typeof(RemotePrint));

            // Open the ServiceHost to start listening for messages.
            myServiceHost.Open();
        }

        /// <summary>
        /// Null args give a null Count, and null &gt; 0 is false, so nothing runs. Only the first
        /// argument is read, trimmed and compared case-sensitively, so " -i " matches but "-I" does
        /// not.
        /// </summary>
        private void ProcessArguments(IReadOnlyList<string> args)
        {
            if (args?.Count > 0)
            {
                if (args[0].Trim().Equals("-i"))
                {
                    InitializeRemotePrintLogin();
                }
            }
        }

        protected override void OnStop()
        {
            // Setting the field to null lets a later OnStart create a fresh host and makes a
            // repeated OnStop do nothing.
            if (myServiceHost != null)
            {
                myServiceHost.Close();
                myServiceHost = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not from a finalizer, as in the
            // standard dispose pattern.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "Sage Remote Print";
        }

        #endregion
    }
}
