/*
 * Tests two shell services. GlobalDataStore keeps values under unique string keys. ThemeManager
 * lists .vtf theme files from its ThemeFolder and loads them by name. Each theme test gets a fresh
 * temp folder seeded with a valid Blue.vtf and deleted afterwards, so themes never carry over
 * between tests.
 */
using System;
using System.Drawing;
using System.IO;
using NUnit.Framework;
using Sage.UI.Themes;

namespace Sage.UI.AppShell.Tests
{
	[TestFixture]
	public class GlobalDataStoreTests
	{
		[Test]
		public void SharesDataByKey()
		{
			IGlobalDataStore store = new GlobalDataStore();
			store.AddData("7DataFolder", @"C:\Data");
			store.UpdateData("7DataFolder", @"D:\Data");

			Assert.IsTrue(store.Contains("7DataFolder"));
			Assert.AreEqual(@"D:\Data", store.GetData("7DataFolder"));

			store.RemoveData("7DataFolder");
			Assert.IsFalse(store.Contains("7DataFolder"));
		}

		[Test]
		public void DuplicateAndUnknownKeysAreRefused()
		{
			IGlobalDataStore store = new GlobalDataStore();
			store.AddData("key", "a");

			// A second add with the same key throws, and the failed add leaves "a" in place.
			Assert.Throws<ArgumentException>(() => store.AddData("key", "b"));
			Assert.Throws<ArgumentException>(() => store.GetData("other"));
			Assert.AreEqual("a", store.GetData("key"));
		}
	}

	[TestFixture]
	public class ThemeManagerTests
	{
		private string _folder;

		[SetUp]
		public void SetUp()
		{
			_folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(_folder);
			// The Menu BackColor is read back through MenuTheme as Red.
			File.WriteAllText(Path.Combine(_folder, "Blue.vtf"), "<Theme><Menu BackColor=\"Red\"/></Theme>");
		}

		[TearDown]
		public void TearDown()
		{
			Directory.Delete(_folder, true);
		}

		[Test]
		public void ListsAndLoadsThemesForTheThemeClasses()
		{
			ThemeManager manager = new ThemeManager();
			manager.ThemeFolder = _folder;

			// The list names files with their extension, while GetTheme takes the bare name.
			StringAssert.Contains("<Theme Name=\"Blue.vtf\" />", manager.GetThemeList());
			ITheme theme = manager.GetTheme("Blue");
			// The same instance comes back, so a loaded theme is kept.
			Assert.AreSame(theme, manager.GetTheme("Blue"));
			Assert.AreEqual(Color.Red.ToArgb(), new MenuTheme(theme).BackColor.ToArgb());
		}

		[Test]
		public void UnreadableThemeIsRefusedAndNotKept()
		{
			// The XML is left unclosed. After it is fixed, the same manager loads it, so the
			// failed load was not kept.
			File.WriteAllText(Path.Combine(_folder, "Green.vtf"), "<Theme><Menu BackColor=\"Red\"/>");
			ThemeManager manager = new ThemeManager();
			manager.ThemeFolder = _folder;

			Assert.Throws<InvalidOperationException>(() => manager.GetTheme("Green"));
			File.WriteAllText(Path.Combine(_folder, "Green.vtf"), "<Theme><Menu BackColor=\"Red\"/></Theme>");
			Assert.AreEqual(Color.Red.ToArgb(), new MenuTheme(manager.GetTheme("Green")).BackColor.ToArgb());
		}

		[Test]
		public void MissingThemeOrFolderIsRefused()
		{
			ThemeManager manager = new ThemeManager();
			manager.ThemeFolder = _folder;

			Assert.Throws<InvalidOperationException>(() => manager.GetTheme("Green"));
			// The folder setter rejects a path that doesn't exist.
			Assert.Throws<ArgumentException>(() => manager.ThemeFolder = Path.Combine(_folder, "none"));
		}
	}
}
