using System;
using NUnit.Framework;

namespace Sage.ServiceHost.Tests
{
  [TestFixture]
  public class ConfigTests
  {
    [Test]
    public void ServiceUrisNameTheHostThePortOfTheModeAndTheService()
    {
      Uri workstation = Config.FormatWorkstationModeServiceUri("ws1", "LocalMessageBoard.rem");
      Uri server = Config.FormatServerModeServiceUri("srv", "ServerModeLocalMessageBoard.rem");

      // The expected strings take the port from the URI itself, so the test fixes only the scheme,
      // host and path and never a port number.
      Assert.AreEqual("tcp://ws1:" + workstation.Port + "/LocalMessageBoard.rem", workstation.ToString());
      Assert.AreEqual("tcp://srv:" + server.Port + "/ServerModeLocalMessageBoard.rem", server.ToString());
      Assert.AreNotEqual(workstation.Port, server.Port);
      Assert.AreEqual("tcp://127.0.0.1:" + workstation.Port + "/X.rem", Config.FormatWorkstationModeServiceUri("X.rem").ToString());
    }

    [Test]
    public void ServiceUriNeedsAHostAndAService()
    {
      Assert.Throws<ArgumentException>(() => Config.FormatServerModeServiceUri("", "X.rem"));
      Assert.Throws<ArgumentNullException>(() => Config.FormatWorkstationModeServiceUri(null));
    }
  }
}
