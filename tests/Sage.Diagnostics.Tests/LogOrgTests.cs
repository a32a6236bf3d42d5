using System.IO;
using System.Text;
using NUnit.Framework;
using Sage.Diagnostics;

namespace Sage.Diagnostics.Tests
{
  [TestFixture]
  public class LogOrgTests
  {
    [Test]
    public void TheTextLogHoldsWhatIsLoggedWhileLogAllIsSet()
    {
      LogOrg.Information("written {0}", "x");
      // Closed first, so the entry is in the file when it is read.
      LogOrg.Close();

      StringAssert.StartsWith(Sage.GlobalSettings.Application.GetPath(), LogOrg.Settings.FileName);
      // The file is UTF-16; \x1F separates the fields and \x1E ends a record.
      StringAssert.Contains("\x1FInformation\x1Fwritten x\x1E", File.ReadAllText(LogOrg.Settings.FileName, Encoding.Unicode));
    }
  }
}
