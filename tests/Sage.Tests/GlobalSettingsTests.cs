/*
 * Exercises two settings stores: Shared, for named flags and values, and Application, for typed
 * reads with a default. The set-up fixture runs once before the fixtures in this namespace and
 * moves the working directory to the test's own folder.
 */
using System.IO;
using NUnit.Framework;
using Sage.GlobalSettings;

namespace Sage.Tests
{
  [SetUpFixture]
  public class WorkingDirectory
  {
    // Mono has no common documents folder, so GlobalSettings is a folder of the working
    // directory: the test's bin folder.
    [OneTimeSetUp]
    public void ToTestDirectory() => Directory.SetCurrentDirectory(TestContext.CurrentContext.TestDirectory);
  }

  [TestFixture]
  public class GlobalSettingsTests
  {
    [Test]
    public void SettingIsSetReadFlippedAndCleared()
    {
      const string name = "Sage.Tests/RoundTrip";
      // Cleared first so a setting left by an earlier run cannot break the first assert.
      Shared.ClearSetting(name);

      Assert.IsFalse(Shared.IsSet(name));
      // The returned text ends with the name, with its slash turned into ¦.
      StringAssert.EndsWith("Sage.Tests¦RoundTrip", Shared.SetSetting(name, "42"));
      Assert.IsTrue(Shared.IsSet(name));
      Assert.AreEqual("42", Shared.GetSetting(name));

      // Flipping a set setting clears it and returns false; flipping again sets it with an empty
      // value and returns true.
      Assert.IsFalse(Shared.FlipSetting(name));
      Assert.IsFalse(Shared.IsSet(name));
      Assert.IsTrue(Shared.FlipSetting(name));
      Assert.AreEqual(string.Empty, Shared.GetSetting(name));

      Shared.ClearSetting(name);
      Assert.IsFalse(Shared.IsSet(name));
    }

    [Test]
    public void ApplicationNumberFallsBackToTheDefault()
    {
      const string name = "Sage.Tests.Number";
      Application.SetSetting(name, "not a number");
      // A value that doesn't parse as an int gives the default, and so does a cleared setting.
      Assert.AreEqual(7, Application.GetSetting(name, 7));
      Application.SetSetting(name, "12");
      Assert.AreEqual(12, Application.GetSetting(name, 7));
      Application.ClearSetting(name);
      Assert.AreEqual(7, Application.GetSetting(name, 7));
    }
  }
}
