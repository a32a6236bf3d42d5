using System;
using System.Collections.ObjectModel;
using System.Reflection;
using Sage.DataMgmtCommon.Commands;
using Sage.DataMgmtCommon.Interfaces;
using Sage.Diagnostics;
using Sage.Parser;

namespace Sage.DataMgmtCommon.Plugin
{
	/// <summary>
	/// A factory for creating IServerPlugin instances.
	/// </summary>
	public class PluginMgrFactory
	{
		/// <summary>
		/// An assembly-qualified name, so Type.GetType loads it by name without a compile-time
		/// reference; it returns null if the assembly is absent.
		/// </summary>
		private const string m_sqlServerPluginType = "Sage.DataMgmtSqlServer.Api.SqlServerPlugin, Sage.DataMgmt.SqlServer";
		private static PluginMgrFactory m_pluginMgrFactory;

		/// <summary>
		/// Retrieves the asssembly version for this utility.
		/// </summary>
		public static System.Version FactoryVersion
		{
			get { return Assembly.GetExecutingAssembly().GetName().Version; }
		}
		/// <summary>
		/// Lazily created singleton; the check-then-create step is not synchronized.
		/// </summary>
		public static PluginMgrFactory Factory
		{
			get
			{
                if (null == m_pluginMgrFactory)
                {
                    m_pluginMgrFactory = new PluginMgrFactory();
                }

                return m_pluginMgrFactory;
			}
		}

		public event RequestDiagnosticGuiHandler RequestDiagnosticGui;
		public event RequestInstallationGuiHandler RequestInstallationGui;

		/// <summary>
		/// Lets a handler supply the GUI through the event args; returns null when no handler is
		/// attached or the handler leaves the GUI unset.
		/// </summary>
		internal IDiagnosticGui FireRequestDiagnosticGui()
		{
			DiagnosticGuiEventArgs diagnosticGuiArgs = new DiagnosticGuiEventArgs();
			if (this.RequestDiagnosticGui != null)
			{
                this.RequestDiagnosticGui(this, diagnosticGuiArgs);
				return diagnosticGuiArgs.DiagnosticGui;
			}
			
			return null;
		}

		internal IInstallationGui FireRequestInstallationGui()
		{
			InstallationGuiEventArgs args = new InstallationGuiEventArgs();
			if (this.RequestInstallationGui != null)
			{
				this.RequestInstallationGui(this, args);
				return args.InstallationGui;
			}

			return null;
		}

		/// <summary>
		/// Reflects a SQL Server server plugin to expose its properties.
		/// </summary>
		/// <returns>null if the plugin does not exist</returns>
		public IServerPlugin CreateSqlServerPlugin()
		{
			try
			{
				Type serverPluginType = Type.GetType(m_sqlServerPluginType);

				if (serverPluginType != null)
				{
					// The as cast gives null if the type does not implement IServerPlugin.
					IServerPlugin serverPlugin = Activator.CreateInstance(serverPluginType) as IServerPlugin;
					return serverPlugin;
				}
			}
			catch (Exception exc)
			{
				// Load or construction errors are logged and turned into a null result.
				ErrorTrace.WriteLine(this, exc.Message);
			}
			return null;
		}

		/// <summary>
		/// Determines what plugins are defined (and creates them) for this application.
		/// </summary>
		/// <returns></returns>
		public Collection<IServerPlugin> CreateServerPlugins()
		{
			// The entry may be null, so callers must skip null plugins, as CreateServerPlugin
			// does.
			return new Collection<IServerPlugin>
						  {
							  CreateSqlServerPlugin()
						  };
		}

		/// <summary>
		/// Creates the server plugin with the given type identifier.
		/// </summary>
		/// <returns>null if no plugin has the type identifier</returns>
		public IServerPlugin CreateServerPlugin(string pluginTypeId)
		{
			// Creates fresh plugin instances on every call.
			Collection<IServerPlugin> serverPlugins = CreateServerPlugins();

			foreach (IServerPlugin serverPlugin in serverPlugins)
			{
				// The plugin type identifier comparison is ordinal and case-sensitive.
				if (serverPlugin != null && serverPlugin.PluginTypeId == pluginTypeId)
				{
					return serverPlugin;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the commands that are standard to server plugins.
		/// </summary>
		public Collection<BaseCommand> GetStandardServerPluginCommands(CoreParser parser)
		{
            return new Collection<BaseCommand>
                       {
                           new QueryPluginsCommand(parser),
                           new InstallationCommand(parser)
                       };
		}
	}
}
