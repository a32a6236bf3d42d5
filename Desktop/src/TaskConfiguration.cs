using System.IO;
using System.Xml;
using Sage.Activation;
using Sage.Diagnostics;

namespace Sage.Desktop
{
	/// <summary>
	/// The desktop's task configuration (TaskConfiguration.xml: the task bar's Task elements). At
	/// start it is brought up to date by the config updaters that ConfigUpdaters.xml lists, in order:
	/// each gets the configuration as the one before left it, and a changed configuration is saved.
	/// </summary>
	internal static class TaskConfiguration
	{
		public static XmlDocument Load(string configFolder)
		{
			string configFile = Path.Combine(configFolder, "TaskConfiguration.xml");
			string configXml = File.ReadAllText(configFile);
			bool changed = false;

			XmlDocument updaters = new XmlDocument();
			updaters.Load(Path.Combine(configFolder, "ConfigUpdaters.xml"));
			foreach (XmlNode updaterNode in updaters.SelectNodes("//ConfigUpdater"))
			{
				IConfigUpdateProvider updater = (IConfigUpdateProvider)TypeFactory.CreateObject(updaterNode);
				if (updater.Update(configXml))
				{
					VerboseTrace.WriteLine(typeof(TaskConfiguration), "Task configuration updated by {0}", updater.GetType().FullName);
					configXml = updater.UpdatedConfig;
					changed = true;
				}
			}
			if (changed)
			{
				File.WriteAllText(configFile, configXml);
			}

			XmlDocument configuration = new XmlDocument();
			configuration.LoadXml(configXml);
			return configuration;
		}
	}
}
