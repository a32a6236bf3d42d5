/*
 * Defines the command-line switches of the server and database installation tool as attributed
 * properties, to be filled in by a command-line parser. Each switch name is a private constant,
 * used both inside the CommandLine attributes and behind a public static property so other code
 * can build or match command lines. GetExampleUsage builds its sample invocations from those
 * properties. The properties only store what is assigned to them; the installation switches
 * declare PLUGINTYPEID as a dependency through their attributes.
 */
using System;
using System.Collections.ObjectModel;
using Sage.Parser;
using Sage.Parser.Parsers.CommandLine;

namespace Sage.DataMgmtCommon
{
	/// <summary>
	/// Standard argument set for server installations.
	/// </summary>
	public class StandardCommandArgs : Sage.Parser.Parsers.CommandLine.ICommandLine
	{
		#region Constructors

		/// <summary>
		/// Leaves every option at its field default until a value is assigned.
		/// </summary>
		public StandardCommandArgs()
		{}

		#endregion

		#region Members
		
		private bool m_usageValue = false;
		private bool m_queryFactoriesValue = false;
		/// <summary>
		/// Has no initializer, but a bool field still starts false, matching the DefaultValue
		/// declared on InteractiveMode.
		/// </summary>
		private bool m_interactiveModeValue;
		private bool m_serverInstallationValue = false;
		private bool m_databaseInstallationValue = false;
		private bool m_enterpriseModeValue = false;
		private bool m_silentModeValue = false;

		/// <summary>
		/// String options start empty, not null, so an omitted option reads as an empty string.
		/// </summary>
		private string m_pluginTypeIdValue = "";
		private string m_collationValue = "";
		private string m_connectionFolderValue = "";

		private string m_fullPathToServerSetupValue = "";
		private string m_fullPathToLogFileValue = "";

		#endregion

		#region Properties

		/// <summary>
		/// Returns the literal instead of m_helpArgName, but both hold the same text.
		/// </summary>
		public static string HelpArgName
		{
			get { return "?"; }
		}
		public static string HelpAltArgName
		{
			get { return m_helpAltArgName; }
		}
		public static string QueryPluginsArgName
		{
			get { return m_queryPluginsArgName; }
		}
		public static string LogArgName
		{
			get { return m_logArgName; }
		}
		public static string InteractiveArgName
		{
			get { return m_interactiveArgName; }
		}
		public static string PluginTypeIdArgName
		{
			get { return m_pluginTypeIdArgName; }
		}
		public static string ServerInstallationArgName
		{
			get { return m_serverInstallationArgName; }
		}
		public static string DatabaseInstallationArgName
		{
			get { return m_databaseInstallationArgName; }
		}
		public static string ServerSetupPathArgName
		{
			get { return m_serverSetupPathArgName; }
		}
		public static string CollationArgName
		{
			get { return m_collationArgName; }
		}
		public static string EnterpriseInstallationArgName
		{
			get { return m_enterpriseInstallationArgName; }
		}
		public static string ConnectionFolderArgName
		{
			get { return m_connectionFolderArgName; }
		}

		/// <summary>
		/// Usage and UsageAlt share m_usageValue, so either switch sets the same flag; e.g. passing
		/// /help makes Usage true as well.
		/// </summary>
		[CommandLine(m_helpArgName, Description = "Provides a usage description.")]
		public bool Usage
		{
			get { return m_usageValue; }
			set { m_usageValue = value; }
		}

		[CommandLine(m_helpAltArgName, Description = "Provides a usage description.")]
		public bool UsageAlt
		{
			get { return m_usageValue; }
			set { m_usageValue = value; }
		}

		[CommandLine(m_queryPluginsArgName, Description = "Queries all defined server plugins.")]
		public bool QueryFactories
		{
			get { return m_queryFactoriesValue; }
			set { m_queryFactoriesValue = value; }
		}

		/// <summary>
		/// DefaultValue false means that leaving out /INTERACTIVE gives a run with no UI
		/// interaction.
		/// </summary>
		[CommandLine(m_interactiveArgName, DefaultValue = false, Description = "Supports interactivity via UI, or none at all.")]
		public bool InteractiveMode
		{
			get { return m_interactiveModeValue; }
			set { m_interactiveModeValue = value; }
		}

		/// <summary>
		/// Option allows for the full path to an alternate log file.
		/// </summary>
		[CommandLine(m_logArgName, DisplayName = "Path", Description = "Stores the logfile to the specified path.")]
		public string LogfilePath
		{
			get { return m_fullPathToLogFileValue; }
			set { m_fullPathToLogFileValue = value; }
		}

		/// <summary>
		/// Option allows overriding the plugin type identifier.
		/// </summary>
		[CommandLine(m_pluginTypeIdArgName, Description = "Specify the server Plugin type identifier.")]
		public string PluginTypeId
		{
			get { return m_pluginTypeIdValue; }
			set { m_pluginTypeIdValue = value; }
		}

		/// <summary>
		/// Option allows for invoking the server installation.
		/// </summary>
		[CommandLine(m_serverInstallationArgName, Description = "Invoke the database server installation.", Dependencies = new string[]{ m_pluginTypeIdArgName })]
		public bool ServerInstallation
		{
			// The attribute above declares PLUGINTYPEID as a dependency of this switch; the
			// examples in GetExampleUsage always pair it with /PLUGINTYPEID:MSSQL.
			get { return m_serverInstallationValue; }
			set { m_serverInstallationValue = value; }
		}

		/// <summary>
		/// Option allows for invoking the database installation.
		/// </summary>
		[CommandLine(m_databaseInstallationArgName, Description = "Invoke the database installation.", Dependencies = new string[] { m_pluginTypeIdArgName })]
		public bool DatabaseInstallation
		{
			// Declares the same PLUGINTYPEID dependency as the server installation switch.
			get { return m_databaseInstallationValue; }
			set { m_databaseInstallationValue = value; }
		}

		/// <summary>
		/// Option allows for the full path to the server Setup.exe.
		/// </summary>
		[CommandLine(m_serverSetupPathArgName, DisplayName = "Path", Description = "Specify the full path to the server Setup.exe.")]
		public string ServerSetupPath
		{
			get { return m_fullPathToServerSetupValue; }
			set { m_fullPathToServerSetupValue = value; }
		}

		/// <summary>
		/// Option allows for a specific collation name to be used when creating the server.
		/// </summary>
		[CommandLine(m_collationArgName, DisplayName = "Collation", Description = "Specify the collation name when installing a server.")]
		public string Collation
		{
			get { return m_collationValue; }
			set { m_collationValue = value; }
		}

		/// <summary>
		/// Option allows for invoking the enterprise installation wizard.
		/// </summary>
		[CommandLine(m_enterpriseInstallationArgName, Description = "Specify the an enterprise installation.")]
		public bool EnterpriseInstallation
		{
			get { return m_enterpriseModeValue; }
			set { m_enterpriseModeValue = value; }
		}

		/// <summary>
		/// Option allows for pre-built CAN files to be used.
		/// </summary>
		[CommandLine(m_connectionFolderArgName, DisplayName = "Path", Description = "Specify the full path where the connection files are stored.")]
		public string ConnectionFolder
		{
			get { return m_connectionFolderValue; }
			set { m_connectionFolderValue = value; }
		}

		#endregion

		#region ICommandLine Members

		/// <summary>
		/// Virtual, so a derived argument set can give its own answer; this version reports
		/// m_didExecuteCommand, which starts false.
		/// </summary>
		public virtual bool DidExecuteCommand()
		{
			return m_didExecuteCommand;
		}

		#endregion

		#region ICommandLineParser Members

		public Collection<CommandUsage> GetExampleUsage()
		{
			// Builds a new collection on each call; e.g. the first entry formats to
			// /PLUGINTYPEID:MSSQL /SERVERINSTALLATION /SERVERSETUPPATH:"C:\temp\Setup.exe"
			// /INTERACTIVE.
			return new Collection<CommandUsage>
						  {
							  new CommandUsage("Install server", String.Format("/{0}:MSSQL /{1} /{2}:\"C:\\temp\\Setup.exe\" /{3}", PluginTypeIdArgName, ServerInstallationArgName, ServerSetupPathArgName, InteractiveArgName)),
							  new CommandUsage("Install database", String.Format("/{0}:MSSQL /{1} /{2}", PluginTypeIdArgName, DatabaseInstallationArgName, InteractiveArgName)),
							  new CommandUsage("Install server (Enterprise)", String.Format("/{0}:MSSQL /{1} /{2}", PluginTypeIdArgName, EnterpriseInstallationArgName, InteractiveArgName)),
							  new CommandUsage("Query all plugins", String.Format("/{0}", QueryPluginsArgName))
						  };
		}

		/// <summary>
		/// Constants, not readonly fields, because attribute arguments must be compile-time
		/// constants; changing one renames the switch in both its attribute and its public static
		/// accessor.
		/// </summary>
		private const string m_helpArgName = "?";
		private const string m_helpAltArgName = "help";
		private const string m_queryPluginsArgName = "QUERYPLUGINS";
		private const string m_pluginTypeIdArgName = "PLUGINTYPEID";
		private const string m_logArgName = "LOG";
		private const string m_connectionFolderArgName = "CONNECTIONFOLDER";
		private const string m_serverInstallationArgName = "SERVERINSTALLATION";
		private const string m_serverSetupPathArgName = "SERVERSETUPPATH";
		private const string m_collationArgName = "COLLATION";
		private const string m_databaseInstallationArgName = "DATABASEINSTALLATION";
		private const string m_enterpriseInstallationArgName = "ENTERPRISEINSTALLATION";
		private const string m_interactiveArgName = "INTERACTIVE";
		private bool m_didExecuteCommand;

		#endregion
	}
}
