/*
 * SelectionSettings is a plain settings class whose SelectedFilter defaults to "-1". The test
 * round-trips it through PersistedSettings under a bucket name made unique with a new GUID, so
 * runs never share a file. A first instance finds nothing, so Load returns false and the defaults
 * stay. It then saves a change, and a second instance with the same bucket and file name loads
 * that change back.
 */
using System;
using System.IO;
using NUnit.Framework;

namespace Sage.Windows.Forms.Controls.Tests
{
	public class SelectionSettings
	{
		public string SelectedFilter { get; set; } = "-1";
	}

	[TestFixture]
	public class PersistedSettingsTests
	{
		[Test]
		public void SavedSettingsLoadInANewInstanceAndNoneLoadsFalse()
		{
			string bucket = "PersistedSettingsTests_" + Guid.NewGuid().ToString("N");
			PersistedSettings<SelectionSettings> first = new PersistedSettings<SelectionSettings>(bucket, "FilterSettings.xml");
			Assert.IsFalse(first.Load());
			Assert.AreEqual("-1", first.Data.SelectedFilter);

			first.Data.SelectedFilter = "7";
			first.Save();
			try
			{
				PersistedSettings<SelectionSettings> second = new PersistedSettings<SelectionSettings>(bucket, "FilterSettings.xml");
				Assert.IsTrue(second.Load());
				Assert.AreEqual("7", second.Data.SelectedFilter);
			}
			finally
			{
				// Cleanup sits in finally, so the bucket folder under local application data is
				// removed even when the second load's assertions fail.
				Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MINOVIO", "PersistedSettings", bucket), true);
			}
		}
	}
}
