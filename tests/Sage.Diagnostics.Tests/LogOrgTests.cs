/*
 * Checks that a line logged before Close stays in the process-wide text log while another thread
 * keeps logging through Close. The file is then read back to check the entry and its first record,
 * the header.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using NUnit.Framework;
using Sage.Diagnostics;

namespace Sage.Diagnostics.Tests
{
  [TestFixture]
  public class LogOrgTests
  {
    // Close ends the text log for the whole process, so this one case also closes it while another thread writes.
    [Test]
    public void TheTextLogHoldsWhatIsLoggedWhileLogAllIsSet()
    {
      LogOrg.Information("written {0}", "x");
      Exception thrown = null;
      var closed = false;
      var writer = new Thread(() =>
      {
        try
        {
          while (!closed)
          {
            LogOrg.Information("busy");
          }
        }
        catch (Exception x)
        {
          // Kept for the assertion after Join, so a failure inside the writer thread fails this
          // test instead of escaping on that thread.
          thrown = x;
        }
      });
      writer.Start();
      // Lets the writer enter its loop, so Close overlaps writes.
      Thread.Sleep(10);
      LogOrg.Close();
      // Set only after Close returns, so the writer is still writing throughout Close; Join then
      // waits for its loop to notice.
      closed = true;
      writer.Join();

      Assert.IsNull(thrown, "a write during Close");
      StringAssert.StartsWith(Sage.GlobalSettings.Application.GetPath(), LogOrg.Settings.FileName);
      // Encoding.Unicode reads the file as UTF-16 little-endian.
      var text = File.ReadAllText(LogOrg.Settings.FileName, Encoding.Unicode);
      StringAssert.Contains("\x1FInformation\x1Fwritten x\x1E", text);
      // The header is the text before the first \x1E, and its fields are split on \x1F. In the
      // order the message lists them, the machine name is at index 4.
      var header = text.Split('\x1E')[0].Split('\x1F');
      Assert.AreEqual(10, header.Length, "product, program, version, user, machine, OS and the time zone's four fields");
      Assert.AreEqual(Environment.MachineName, header[4]);
    }
  }
}
