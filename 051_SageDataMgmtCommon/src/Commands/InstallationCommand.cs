/*
 * Runs one installer of a server plugin chosen from the command line. It reads the plugin type id,
 * asks the plugin factory for that plugin and for an installation GUI, and picks a database,
 * server or enterprise installation according to which argument is present. It then shows the
 * installation window, runs Install, copies the installation's exit code and message, and polls
 * once a second until the window reports it is closed. A missing type id, plugin or installation,
 * or any exception, gives exit code 1, and the command succeeds only when the final exit code is
 * 0.
 */
namespace Sage.DataMgmtCommon.Commands

{
    using System;



    using System.Collections.Specialized;

    using System.Windows.Forms;

    using System.Resources;

    using System.Threading;



    using Sage.Diagnostics;

    using Sage.Installation.StateMachine;

    using Sage.DataMgmtCommon.Plugin;

    using Sage.DataMgmtCommon.Interfaces;

    using Sage.Parser;

    using Sage.DataMgmtCommon.Exceptions;



    internal class InstallationCommand : BaseCommand
    {

        public InstallationCommand(CoreParser parser)
            : base(parser)
        {

        }

        /// <summary>
        /// These three switches select the installation type in GetInstallation; the plugin type id
        /// is read separately and is not listed here.
        /// </summary>
        public override StringCollection ArgNames
        {

            get
            {

                return new StringCollection

                {

                    StandardCommandArgs.DatabaseInstallationArgName,

                    StandardCommandArgs.ServerInstallationArgName,

                    StandardCommandArgs.EnterpriseInstallationArgName

                };

            }

        }



        protected override bool ExecFunct()
        {

            try
            {

                //get the required arg
                string pluginTypeId = Parser[StandardCommandArgs.PluginTypeIdArgName] as string;
                // The cast with as yields null for a value that is not a string, so a missing or
                // non-string type id both end here with exit code 1 and no message.
                if (string.IsNullOrEmpty(pluginTypeId))
                {

                    SetExitCode(1);

                    return false;
                }

                //create the plugin instance

                IServerPlugin newPlugin = PluginMgrFactory.Factory.CreateServerPlugin(pluginTypeId);

                if (newPlugin == null)
                {

                    SetExitCode(1);

                    return false;

                }



                IInstallationGui installationGui = PluginMgrFactory.Factory.FireRequestInstallationGui();

                BaseInstallation installation = GetInstallation(newPlugin.CreateInstallers(), installationGui);
                if (installation != null)
                {

                    installationGui.ShowInstallationWindow(installation);

                    // Install runs before the exit code is copied, so ExitCode and ExitCodeMessage
                    // reflect the finished installation.
                    installation.Install();

                    SetExitCode(installation.ExitCode);
                    SetExitCodeMessage(installation.ExitCodeMessage);

                    // This loop keeps the command from returning while the window is open; it
                    // checks GetWindowStatus every 1000 ms and ends once it returns false.
                    while (installationGui.GetWindowStatus())
                    {

                        Thread.Sleep(1000);

                    }

                }

                else
                {

                    SetExitCode(1);

                }

            }

            catch (Exception)
            {

                // Any exception overrides an exit code already copied from the installation with
                // 1, and its message is not stored, so the base Execute never sees it.
                SetExitCode(1);

            }



            return (ExitCode == 0);

        }



        /// <summary>
        /// The arguments are checked in a fixed order, so if several are given the first one wins;
        /// for example, with both server and enterprise present a server installation is created.
        /// It returns null only when none of the three is present.
        /// </summary>
        private BaseInstallation GetInstallation(IPluginInstallers installation, IInstallationGui installationGui)
        {

            if (Parser[StandardCommandArgs.DatabaseInstallationArgName] != null)
            {

                return installation.CreateDatabaseInstallation(Parser, installationGui);

            }

            if (Parser[StandardCommandArgs.ServerInstallationArgName] != null)
            {

                return installation.CreateServerInstallation(Parser, installationGui);

            }

            if (Parser[StandardCommandArgs.EnterpriseInstallationArgName] != null)
            {

                return installation.CreateEnterpriseInstallation(Parser, installationGui);

            }

            return null;

        }

    }

}
