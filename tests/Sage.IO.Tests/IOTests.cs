/*
 * Tests the path helpers and file checks of the IO library, with a fresh temporary folder for each
 * test. The path cases work on Windows-style strings only. The copy and in-use cases create real
 * files in the folder, which teardown deletes recursively.
 */
using System.IO;
using NUnit.Framework;
using Sage.IO;

namespace Sage.IO.Tests
{
    [TestFixture]
    public class IOTests
    {
        private string _folder;

        [SetUp]
        public void SetUp()
        {
            _folder = Path.Combine(Path.GetTempPath(), "SageIOTests_" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
        }

        [TearDown]
        public void TearDown()
        {
            Directory.Delete(_folder, true);
        }

        [Test]
        public void AFileNameIsPlacedInTheCompanyFolderAndAFullPathIsKept()
        {
            // The EFT file rule: a name that is not a full path goes into the company data folder.
            string fileName = "eft.txt";
            Assert.That(PathUtils.IsPath(fileName), Is.False);
            Assert.That(PathUtils.HasLeadingSeparator(fileName), Is.False);
            PathUtils.AddLeadingSeparator(ref fileName);
            Assert.That(PathUtils.HasLeadingSeparator(fileName), Is.True);
            // Combine drops the folder's trailing backslash and joins the parts with a single
            // platform separator, so c:\data\ with eft.txt gives c:\data, the separator, then
            // eft.txt.
            Assert.That(PathUtils.Combine(@"c:\data\", fileName), Is.EqualTo(@"c:\data" + Path.DirectorySeparatorChar + "eft.txt"));

            // Drive-rooted and UNC paths both count as full paths. A relative path with folders in
            // it does not.
            Assert.That(PathUtils.IsPath(@"C:\out\eft.txt"), Is.True);
            Assert.That(PathUtils.IsPath(@"\\server\share\eft.txt"), Is.True);
            Assert.That(PathUtils.IsPath(@"out\eft.txt"), Is.False);
        }

        [Test]
        public void SeparatorsAreAddedOnceAndTheLastFolderIsNamed()
        {
            string path = @"\\server\data\Acme";
            PathUtils.AddTrailingSeparator(ref path);
            // The second call changes nothing: the expected value ends with a single separator.
            PathUtils.AddTrailingSeparator(ref path);
            Assert.That(path, Is.EqualTo(@"\\server\data\Acme" + Path.DirectorySeparatorChar));
            // GetFolderName skips the trailing separator and returns the last folder, Acme.
            Assert.That(PathUtils.GetFolderName(path), Is.EqualTo("Acme"));
            Assert.That(PathUtils.IsPathUNC(path), Is.True);
            Assert.That(PathUtils.IsPathUNC(@"c:\data"), Is.False);
        }

        [Test]
        public void CopyDirectoryCopiesSubFoldersAndOverwrites()
        {
            string source = Path.Combine(_folder, "master_qxm");
            string target = Path.Combine(_folder, "master_qlm");
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            System.IO.File.WriteAllText(Path.Combine(source, "sub", "a.txt"), "new");
            Directory.CreateDirectory(Path.Combine(target, "sub"));
            System.IO.File.WriteAllText(Path.Combine(target, "sub", "a.txt"), "old");

            // With true, the existing a.txt in the target subfolder is replaced, as the content
            // check confirms.
            PathUtils.CopyDirectory(source, target, true);

            Assert.That(System.IO.File.ReadAllText(Path.Combine(target, "sub", "a.txt")), Is.EqualTo("new"));
        }

        [Test]
        public void AFileIsInUseOnlyWhileAnotherHandleHoldsIt()
        {
            string log = Path.Combine(_folder, "trace.log");
            System.IO.File.WriteAllText(log, "x");

            // With no other handle open, InUse is false. A handle that shares read and write still
            // counts as holding the file. A missing file is reported as not in use instead of
            // throwing.
            Assert.That(Sage.IO.File.InUse(log), Is.False);
            using (new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                Assert.That(Sage.IO.File.InUse(log), Is.True);
            }
            Assert.That(Sage.IO.File.InUse(Path.Combine(_folder, "missing.log")), Is.False);
        }
    }
}
