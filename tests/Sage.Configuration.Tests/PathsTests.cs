using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using NUnit.Framework;
using Sage.Configuration.SSV;
using Sage.Configuration.Sql;

namespace Sage.Configuration.Tests
{
	[TestFixture]
	public class PathsTests
	{
		/// <summary>
		/// These are the environment variables the code under test reads. Clearing them in both
		/// SetUp and TearDown stops a value set by one test from reaching another test in the same
		/// process.
		/// </summary>
		private static readonly string[] Settings = { "SAGE_ACCOUNTING_FOLDER", "SAGE_DATA_FOLDER", "SAGE_HELP_FOLDER", "SAGE_SYSTEM_MODE" };
		private string _root;

		[SetUp]
		public void SetUp()
		{
			_root = Path.Combine(Path.GetTempPath(), "SageConfigurationTests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_root);
			foreach (string setting in Settings)
			{
				System.Environment.SetEnvironmentVariable(setting, null);
			}
		}

		[TearDown]
		public void TearDown()
		{
			foreach (string setting in Settings)
			{
				System.Environment.SetEnvironmentVariable(setting, null);
			}

			Directory.Delete(_root, true);
		}

		[Test]
		public void TsPathRootsResolveToTheInstallationFolders()
		{
			string shared = Path.GetDirectoryName(typeof(Paths).Assembly.Location);
			string accounting = Path.Combine(_root, "Accounting");
			System.Environment.SetEnvironmentVariable("SAGE_ACCOUNTING_FOLDER", accounting);

			// Root names match regardless of case ("Shared" and "shared"), and the scheme may be
			// written "tsPath". A bare root resolves to the folder itself, with no trailing
			// separator.
			Assert.AreEqual(shared, PathRegistrar.ResolveUrl("tspath://Shared"));
			Assert.AreEqual(Path.Combine(shared, "QueryLauncher.dll"), PathRegistrar.ResolveUrl("tspath://shared/QueryLauncher.dll"));
			Assert.AreEqual(Path.Combine(accounting, "tsObject.exe"), Paths.ResolveUrl("tspath://accounting/tsObject.exe"));
			// "Accounting.Workstation" resolves to the same folder as "accounting".
			Assert.AreEqual(Path.Combine(accounting, "AR.EXE"), PathRegistrar.ResolveUrl("tsPath://Accounting.Workstation/AR.EXE"));
			// Without a setting, help is the Help folder of the shared folder.
			Assert.AreEqual(Path.Combine(shared, "Help", "LicenseAdministration", "Default.htm"), Paths.ResolveUrl("tsPath://Help/LicenseAdministration/Default.htm"));
		}

		[Test]
		public void UnknownRootsAndPlainStringsAreLeftAsTheyAre()
		{
			// An unknown root, or a string without the scheme, comes back unchanged, and null
			// gives null.
			Assert.AreEqual("tspath://nowhere/x.dll", PathRegistrar.ResolveUrl("tspath://nowhere/x.dll"));
			Assert.AreEqual("notepad.exe", PathRegistrar.ResolveUrl("notepad.exe"));
			Assert.IsNull(PathRegistrar.ResolveUrl(null));
		}

		[Test]
		public void ResolvedPathsAreSavedInTheirRegisteredForm()
		{
			string help = Path.Combine(_root, "Help");
			System.Environment.SetEnvironmentVariable("SAGE_HELP_FOLDER", help);
			string file = Path.Combine(help, "Core.chm");

			// The reverse mapping writes the root in lower case and keeps the rest of the path.
			// Resolving the result gives back the original file, so a path that is stored and
			// later read back still points to the same place.
			Assert.AreEqual("tspath://help/Core.chm", PathRegistrar.RegisteredPathFromUrl(file));
			Assert.AreEqual(file, PathRegistrar.ResolveUrl(PathRegistrar.RegisteredPathFromUrl(file)));
			// The shared folder itself maps to a bare root with no trailing slash, and a path
			// under no known folder is returned as it is.
			Assert.AreEqual("tspath://shared", PathRegistrar.RegisteredPathFromUrl(Paths.SharedFolder));
			string elsewhere = Path.Combine(_root, "Other", "x.exe");
			Assert.AreEqual(elsewhere, PathRegistrar.RegisteredPathFromUrl(elsewhere));
		}

		[Test]
		public void DataRegistryKeepsValuesBySetAndScope()
		{
			System.Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _root);
			// A value is addressed by a section such as AccessedPaths and a key, inside a set
			// named by scope, folder and name.
			DataRegistry.CreateKeyedValueSet(DataScope.Global, "Desktop", "Settings").SetValue("AccessedPaths", "LastExternalFile", "/tmp/a");
			string extensions = Path.Combine(_root, "Config", "Extensions");
			IKeyedValues shell = DataRegistry.CreateKeyedValueSet(DataScope.AllUsersApplicationData, extensions, "Extensions");
			shell.SetValue("TaskProviders", "Accounting", "tspath://shared/Tasks");
			shell.SetValue("TaskProviders", "Payroll", "tspath://shared/PR");

			// A second set object with the same scope, folder and name sees the value written
			// through the first one.
			IKeyedValues settings = DataRegistry.CreateKeyedValueSet(DataScope.Global, "Desktop", "Settings");
			Assert.AreEqual("/tmp/a", settings.GetValue("AccessedPaths", "LastExternalFile"));
			Assert.IsFalse(settings.Contains("AccessedPaths", "LastCrystalReport"));
			// The same folder and name under a different scope is a separate store, so the value
			// is not found there.
			Assert.IsFalse(DataRegistry.CreateKeyedValueSet(DataScope.AllUsersApplicationData, "Desktop", "Settings").Contains("AccessedPaths", "LastExternalFile"));

			// With a full folder path, the AllUsersApplicationData scope writes the store as the
			// set name plus ".xml" in that folder.
			Assert.IsTrue(File.Exists(Path.Combine(extensions, "Extensions.xml")));
			IKeyValueSet[] providers = DataRegistry.CreateKeyedValueSet(DataScope.AllUsersApplicationData, extensions, "Extensions").GetAllKeyValueSets("TaskProviders");
			// The pairs of a section come back in the order they were added, and a section with no
			// entries gives an empty array.
			Assert.AreEqual(new[] { "Accounting", "Payroll" }, Array.ConvertAll(providers, p => p.Key));
			Assert.AreEqual("tspath://shared/PR", providers[1].Value);
			Assert.IsEmpty(shell.GetAllKeyValueSets("TaskCategories"));
		}

		[Test]
		public void SystemModeSettingSelectsEnterpriseInstallation()
		{
			// With SAGE_SYSTEM_MODE unset the mode is Standalone, and a lower-case "enterprise"
			// selects Enterprise. Both readers pick up a change made during the test, so each one
			// follows the variable at the time of the call.
			Assert.AreEqual(SystemModeEnum.Standalone, Paths.Accounting.SystemMode);
			Assert.IsFalse(EnterpriseInstallationInfo.IsEnterpriseInstallationMode);
			System.Environment.SetEnvironmentVariable("SAGE_SYSTEM_MODE", "enterprise");
			Assert.AreEqual(SystemModeEnum.Enterprise, Paths.Accounting.SystemMode);
			Assert.IsTrue(EnterpriseInstallationInfo.IsEnterpriseInstallationMode);
		}

		[Test]
		public void StartupCheckNeedsTheDataFolder()
		{
			System.Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", Path.Combine(_root, "missing"));
			// The check fails while SAGE_DATA_FOLDER names a folder that does not exist, and
			// passes once it names one that does.
			Assert.IsFalse(SSVAppStartupChecker.Exec());
			System.Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _root);
			Assert.IsTrue(SSVAppStartupChecker.Exec());
		}

		[Test]
		public void SupplementaryResolveDirectoryLetsAnAssemblyBeFoundThere()
		{
			// The Guid makes the assembly name unique, so an assembly from another run cannot
			// satisfy the load.
			string name = "SupplementaryProbe" + Guid.NewGuid().ToString("N");
			AssemblyBuilder builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Save, _root);
			builder.DefineDynamicModule(name, name + ".dll").DefineType("Probe", TypeAttributes.Public).CreateType();
			builder.Save(name + ".dll");

			// The assembly is saved to the temp root, which is not on the normal probing path, so
			// loading it by name fails until the folder is added.
			Assert.Throws<FileNotFoundException>(() => Assembly.Load(name));
			LibraryManager.AddSupplementaryResolveDirectory(_root);
			Assert.AreEqual(name, Assembly.Load(name).GetName().Name);
		}
	}
}
