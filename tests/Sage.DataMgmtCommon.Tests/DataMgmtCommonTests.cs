/*
 * Tests connection storage and plugin commands. ConnectionMgr keeps one connection per folder and
 * writes it encrypted to a single file on Save; a new manager on that folder reads it back, and an
 * empty folder is rejected. The plugin tests parse a command line into the standard arguments and
 * pick the server plugin command that owns a given argument name. They run it with no server
 * plugin installed, catching the diagnostic window through the factory's RequestDiagnosticGui
 * event.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using NUnit.Framework;
using Sage.DataMgmtCommon;
using Sage.DataMgmtCommon.Commands;
using Sage.DataMgmtCommon.Connection;
using Sage.DataMgmtCommon.Interfaces;
using Sage.DataMgmtCommon.Plugin;
using Sage.Parser.Parsers.CommandLine;
using Sage.Security.Cryptography;

namespace Sage.DataMgmtCommon.Tests
{
    [TestFixture]
    public class ConnectionMgrTests
    {
        private string m_folder;

        [SetUp]
        public void SetUp()
        {
            // Each test gets its own GUID-named folder, so stored connections never carry over
            // between tests.
            m_folder = Path.Combine(Path.GetTempPath(), "DataMgmtCommonTests" + System.Guid.NewGuid().ToString("N"));
        }

        [TearDown]
        public void TearDown()
        {
            // SetUp does not create the folder, so it may be absent here.
            if (Directory.Exists(m_folder))
            {
                Directory.Delete(m_folder, true);
            }
        }

        [Test]
        public void SavedConnectionIsEncryptedAndReadBackByANewManager()
        {
            ConnectionMgr mgr = new ConnectionMgr(m_folder);
            ConnectionParams conn = new ConnectionParams();
            conn.Server = "SRV\\SAGE";
            conn.MachineName = "SRV";
            conn.Database = "Company1";
            conn.Port = 1433;
            // Login and password go in and come out as sensitive strings; GetValue gives back the
            // plain text.
            conn.SetLogin(SensitiveStringBuilder.Build("sa"));
            conn.SetPassword(SensitiveStringBuilder.Build("Secret!1"));
            Assert.IsTrue(mgr.SetConnection(conn));
            mgr.Save();

            // Save writes exactly one file, and reading its bytes as ASCII shows neither the
            // database name nor the password.
            string[] files = Directory.GetFiles(m_folder);
            Assert.AreEqual(1, files.Length);
            string raw = System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(files[0]));
            StringAssert.DoesNotContain("Company1", raw);
            StringAssert.DoesNotContain("Secret!1", raw);

            // A new manager on the same folder shows that the values come from the file, not from
            // the first manager's memory.
            ConnectionParams read = new ConnectionMgr(m_folder).GetConnection();
            Assert.AreEqual("SRV\\SAGE", read.Server);
            Assert.AreEqual("SRV", read.MachineName);
            Assert.AreEqual("Company1", read.Database);
            Assert.AreEqual(1433, read.Port);
            Assert.AreEqual("sa", read.GetLogin().GetValue());
            Assert.AreEqual("Secret!1", read.GetPassword().GetValue());
        }

        [Test]
        public void SetConnectionKeepsOnlyTheLastConnection()
        {
            ConnectionMgr mgr = new ConnectionMgr(m_folder);
            mgr.SetConnection(new ConnectionParams { Server = "A" });
            mgr.SetConnection(new ConnectionParams { Server = "B" });
            // The second SetConnection replaces the first, so the count stays 1 and only B is
            // left.
            Assert.AreEqual(1, mgr.GetNumConnections());
            Assert.AreEqual("B", mgr.GetConnection().Server);
        }

        [Test]
        public void EmptyFolderIsRejected()
        {
            Assert.Throws<Sage.DataMgmtCommon.Exceptions.ConnectionMgrException>(() => new ConnectionMgr(""));
        }
    }

    [TestFixture]
    public class PluginCommandTests
    {
        /// <summary>
        /// Records the title and lines passed to ShowDiagnosticWindow so the test can check them.
        /// </summary>
        private class RecordingDiagnosticGui : IDiagnosticGui
        {
            public string Title;
            public StringCollection Text;

            public void ShowDiagnosticWindow(string title, StringCollection text)
            {
                Title = title;
                Text = text;
            }
        }

        /// <summary>
        /// Parses args against StandardCommandArgs and returns the one standard server plugin
        /// command whose ArgNames hold argName; Single throws if none or several match.
        /// </summary>
        private static BaseCommand CommandFor(string argName, params string[] args)
        {
            CommandLineParser parser = new CommandLineParser(args);
            parser.RegisterOwner(new StandardCommandArgs());
            parser.Parse();
            return PluginMgrFactory.Factory.GetStandardServerPluginCommands(parser)
                .Single(c => c.ArgNames.Contains(argName));
        }

        [Test]
        public void AbsentSqlServerPluginGivesNull()
        {
            Assert.IsNull(PluginMgrFactory.Factory.CreateSqlServerPlugin());
            Assert.IsNull(PluginMgrFactory.Factory.CreateServerPlugin("SqlServer"));
        }

        [Test]
        public void QueryPluginsShowsTheFoundPluginsInTheDiagnosticWindow()
        {
            RecordingDiagnosticGui gui = new RecordingDiagnosticGui();
            // Answers the factory's request for a GUI with the recording one.
            RequestDiagnosticGuiHandler handler = (s, e) => e.DiagnosticGui = gui;
            PluginMgrFactory.Factory.RequestDiagnosticGui += handler;
            try
            {
                BaseCommand command = CommandFor(StandardCommandArgs.QueryPluginsArgName, "/QUERYPLUGINS");
                Assert.IsTrue(command.Execute());
                Assert.AreEqual("Query Plugins", gui.Title);
                // No plugins are found, so the window gets a title and no lines.
                Assert.AreEqual(0, gui.Text.Count);
            }
            finally
            {
                // The factory is shared, so the handler is removed even if an assertion fails.
                PluginMgrFactory.Factory.RequestDiagnosticGui -= handler;
            }
        }

        [Test]
        public void InstallationFailsWithoutPluginTypeIdOrPlugin()
        {
            // Without /PLUGINTYPEID the installation fails with exit code 1.
            BaseCommand noId = CommandFor(StandardCommandArgs.DatabaseInstallationArgName, "/DATABASEINSTALLATION");
            Assert.IsFalse(noId.Execute());
            Assert.AreEqual(1, noId.ExitCode);

            // With a plugin type id but no plugin installed it also fails with exit code 1.
            BaseCommand noPlugin = CommandFor(StandardCommandArgs.DatabaseInstallationArgName, "/PLUGINTYPEID:SqlServer", "/DATABASEINSTALLATION");
            Assert.IsFalse(noPlugin.Execute());
            Assert.AreEqual(1, noPlugin.ExitCode);
        }
    }
}
