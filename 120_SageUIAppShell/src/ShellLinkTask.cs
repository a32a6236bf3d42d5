/*
 * Runs a task from a shell link file. CanTaskExecute opens the link named by Process, resolves it
 * and stores its target path, arguments and working directory in the three fields.
 * CreateTaskInstanceStartInfo then builds the process start from those stored values.
 */
using System;
using System.Diagnostics;

using Sage.UI.WindowsAPI;
using Sage.Configuration;

namespace Sage.UI.AppShell {
/// <summary>
/// Task that launches the target of a shell link file.
/// </summary>
	public class ShellLinkTask: ExternalTask {
        protected static readonly string SHELL_LINK_ATTRIBUTE = "ShellLink";

        #region Variables
        private string _shellLinkPath = null;
        private string _shellLinkArgs = null;
        private string _shellLinkDir  = null;
        #endregion  //Variables

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ShellLinkTask class.
        /// </summary>
        public ShellLinkTask() : base()
        {
            }
        #endregion //Constructors

        /// <summary>
        /// The three fields stay null until CanTaskExecute has run, so the start info would have no
        /// file to start. UseShellExecute lets the shell open a target that is not itself an
        /// executable.
        /// </summary>
        protected override ProcessStartInfo CreateTaskInstanceStartInfo()
        {
            ProcessStartInfo info = new ProcessStartInfo(_shellLinkPath, _shellLinkArgs);
            info.WorkingDirectory = _shellLinkDir;
            info.UseShellExecute = true;
            return info;
        }

        protected override bool CanTaskExecute()
        {
            ShellLinkFile shelllink = new ShellLinkFile();

            string file = Process;

            shelllink.Open(file);
            shelllink.Resolve(IntPtr.Zero);
            _shellLinkPath = shelllink.GetPath();
            _shellLinkArgs = shelllink.GetArguments();
            _shellLinkDir  = shelllink.GetWorkingDirectory();
            shelllink.Close();

            // The link is read even when the task is disabled. The resolved target is only checked
            // if the task is enabled and visible.
            return IsEnabledAndVisible() && IsRunnable(_shellLinkPath);
        }

        protected override string ProcessAttributeName
        {
            get { return SHELL_LINK_ATTRIBUTE; }
        }
    }
}
