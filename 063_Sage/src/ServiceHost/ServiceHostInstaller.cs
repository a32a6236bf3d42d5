/*
 * Declares the command-line actions of the service host and the service recovery action codes. The
 * codes use the same numeric values as the Windows SC_ACTION_TYPE constants.
 */
using System;
using System.Configuration.Install;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Security.AccessControl;
using Sage.LinkedSourceCodeFiles.LS1.ServiceHost;


namespace Sage.ServiceHost
{
	enum ConfigCommand
	{
		None,
		Config,
		Unconfig,
		Install,
		Uninstall,
		Start,
		Stop,
		Console
	}

	enum SC_ACTION_TYPE : uint
	{
		SC_ACTION_NONE = 0x00000000,
		SC_ACTION_RESTART = 0x00000001,
		SC_ACTION_REBOOT = 0x00000002,
		SC_ACTION_RUN_COMMAND = 0x00000003
	}
}
