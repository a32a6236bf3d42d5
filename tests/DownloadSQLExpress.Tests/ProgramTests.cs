/*
 * Checks that Main returns exit code 0 for no arguments, an unlisted version, and an unknown
 * architecture.
 */
using NUnit.Framework;

namespace DownloadSQLExpress.Tests
{
  [TestFixture]
  public class ProgramTests
  {
    [Test]
    public void UnknownVersionOrArchitectureShowsUsageAndExitsWithZero()
    {
      Assert.AreEqual(0, Program.Main(new string[0]));
      Assert.AreEqual(0, Program.Main(new[] { "2010" }));
      Assert.AreEqual(0, Program.Main(new[] { "2016", "16" }));
    }
  }
}
