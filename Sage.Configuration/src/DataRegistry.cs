using System;
using System.IO;

namespace Sage.Configuration
{
	/// <summary>
	/// Keyed value sets by scope, each kept in a plain XML file (the registry is Windows-only):
	/// {scope folder}\{name}\{set name}.xml. The Global scope's folder is the Registry folder of the
	/// application data folder (SAGE_DATA_FOLDER); AllUsersApplicationData is the application data
	/// folder itself, and a full folder path given as the name is used as it is.
	/// </summary>
	public static class DataRegistry
	{
		public static IKeyedValues CreateKeyedValueSet(DataScope scope, string name, string setName)
		{
			string scopeFolder = scope == DataScope.Global
				? Path.Combine(Paths.Accounting.ApplicationDataFolder, "Registry")
				: Paths.Accounting.ApplicationDataFolder;
			return new KeyedValuesFile(Path.Combine(Paths.Combine(scopeFolder, name), setName + ".xml"));
		}
	}
}
