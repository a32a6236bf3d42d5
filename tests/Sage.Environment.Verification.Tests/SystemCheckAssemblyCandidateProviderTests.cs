/*
 * Tests how the system-check assembly list is read from XML files under a shared configuration
 * folder. Setup sets the data folder environment variable to a new temporary folder before it
 * reads SharedConfigLocation. Teardown clears that variable and deletes the folder recursively.
 */
using System;
using System.IO;
using NUnit.Framework;
using Sage.Configuration;
using Sage.Environment.Verification.ObjectModel;

namespace Sage.Environment.Verification.Tests
{
    [TestFixture]
    public class SystemCheckAssemblyCandidateProviderTests
    {
        string dataFolder;
        string assembliesFolder;

        [SetUp]
        public void CreateDataFolder()
        {
            dataFolder = Path.Combine(Path.GetTempPath(), "SevTests" + Guid.NewGuid().ToString("N"));
            System.Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", dataFolder);
            assembliesFolder = Path.Combine(LibraryManager.SharedConfigLocation, @"LS1\Core\1.0\SystemCheck\Assemblies");
            // The Verifiers subfolder is created so a test can place a file one level below the
            // top folder and show that the provider finds it there too.
            Directory.CreateDirectory(Path.Combine(assembliesFolder, "Verifiers"));
        }

        [TearDown]
        public void RemoveDataFolder()
        {
            System.Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", null);
            Directory.Delete(dataFolder, true);
        }

        [Test]
        public void ListsTheNamedAssembliesAndTheResolvedCodebasesOfEveryFile()
        {
            // This file has one Assembly element with both Name and Codebase, and one with
            // neither. The expected list shows that Name wins over Codebase, and that the empty
            // element adds nothing.
            File.WriteAllText(Path.Combine(assembliesFolder, "Verifiers", "Sql.xml"),
                "<Assemblies><Assembly Name=\"Sage.DataMgmt.SqlVerifier\" Codebase=\"tspath://shared/Other.dll\" /><Assembly /></Assemblies>");
            File.WriteAllText(Path.Combine(assembliesFolder, "ServiceHost.xml"),
                "<Assemblies><Assembly Codebase=\"tspath://shared/Sage.ServiceHost.Verification.dll\" /></Assemblies>");

            var candidates = new SystemCheckAssemblyCandidateProvider().GetAssemblyCandidates();

            // EquivalentTo ignores order, so the result does not depend on the order the two files
            // are found in.
            Assert.That(candidates, Is.EquivalentTo(new[]
            {
                "Sage.DataMgmt.SqlVerifier",
                Path.Combine(Paths.SharedFolder, "Sage.ServiceHost.Verification.dll")
            }));
        }

        [Test]
        public void AMalformedFileThrowsNamingTheFile()
        {
            var fileName = Path.Combine(assembliesFolder, "Bad.xml");
            File.WriteAllText(fileName, "<Assemblies><Assembly Name=\"A\">");

            // The unclosed element makes the file unreadable as XML. The exception carries the
            // full path in FileName and the quoted bare file name in its message.
            var exception = Assert.Throws<AssemblyConfigurationSchemaException>(() => new SystemCheckAssemblyCandidateProvider().GetAssemblyCandidates());
            Assert.That(exception.FileName, Is.EqualTo(fileName));
            StringAssert.Contains("'Bad.xml'", exception.Message);
        }
    }
}
