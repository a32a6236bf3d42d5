using System;
using System.Linq;
using NUnit.Framework;
using Sage.Environment.Verification.ObjectModel;

namespace Sage.ServiceHost.Verification.Tests
{
  /// <summary>
  /// Runs the checks as the system-check host does: from the factory, then the fixer a failure names.
  /// The service checks ask the service control manager, which Mono doesn't implement; the configuration
  /// service check against a running host is in JallaNor.ServiceHost.Tests.
  /// </summary>
  [TestFixture]
  public class SystemCheckTests
  {
    private static ISystemCheck Check(string title)
    {
      return new SystemCheckFactory().CreateSystemChecks().Single(check => check.Title == title);
    }

    [Test]
    public void FirewallCheckFailsUntilItsFixerAuthorisesTheServiceHost()
    {
      ISystemCheck check = Check("Windows Firewall configuration");

      ISystemCheckResult result = check.Execute();
      Assert.IsFalse(result.Passed);
      CollectionAssert.Contains(check.Details, "FirewallEnabled: True");
      IProblemFixerInfo fixer = result.FailureInfo.ProblemFixerInfo;
      Assert.AreEqual(ElevationRequirement.ElevationRequired, fixer.ElevationRequirement);

      IProblemFixerResult fixResult = ((ProblemFixer)Activator.CreateInstance(fixer.FixerType)).Execute();
      Assert.AreEqual(ProblemFixerStatus.ResolutionSuccessfullyApplied, fixResult.Status);

      result = check.Execute();
      Assert.IsTrue(result.Passed, result.Message);
      Assert.IsTrue(check.Details.Any(item => item.StartsWith("ProcessImageFileName: ") && item.EndsWith("JallaNor.ServiceHost.exe")));
    }
  }
}
