/*
 * Runs the database system checks built by SystemCheckFactory on a machine without the database
 * plugin. Both checks fail there, and the WORKSTATION argument decides whether the prerequisites
 * check is skipped.
 */
using System.Linq;
using NUnit.Framework;
using Sage.Environment.Verification.ObjectModel;

namespace Sage.DataMgmt.SqlVerifier.Tests
{
  /// <summary>
  /// The checks as the system-check host runs them. The SQL Server plugin (Sage.DataMgmt.SqlServer) isn't on this
  /// machine, so its own checks are not reached.
  /// </summary>
  [TestFixture]
  public class SqlVerifierTests
  {
    private static SystemCheck Check(string title)
    {
      // Single throws unless exactly one created check has this title.
      return (SystemCheck)new SystemCheckFactory().CreateSystemChecks().Single(check => check.Title == title);
    }

    [Test]
    public void ChecksFailWithoutTheSqlServerPlugin()
    {
      ISystemCheckResult prerequisites = Check("SQL Server prerequisites").Execute();
      ISystemCheckResult runtime = Check("SQL Server database").Execute();

      Assert.IsFalse(prerequisites.Passed);
      Assert.IsFalse(runtime.Passed);
      Assert.AreEqual("The SQL Server plug-in could not be found.", runtime.Message);
    }

    [Test]
    public void PrerequisitesPassOnAWorkstationWithoutLookingForThePlugin()
    {
      SystemCheck check = Check("SQL Server prerequisites");
      // An empty value counts as a workstation, so the check passes without looking for the
      // plugin.
      check.Arguments["WORKSTATION"] = "";

      ISystemCheckResult result = check.Execute();

      Assert.IsTrue(result.Passed);
      Assert.AreEqual("SQL Server prerequisites are not checked on a workstation.", result.Message);
    }

    [Test]
    public void AWorkstationArgumentThatIsNotTrueOrFalseCountsAsNoWorkstation()
    {
      SystemCheck check = Check("SQL Server prerequisites");
      // A value that is neither true nor false counts as no workstation, so the check runs and
      // fails.
      check.Arguments["WORKSTATION"] = "maybe";

      Assert.IsFalse(check.Execute().Passed);
    }
  }
}
