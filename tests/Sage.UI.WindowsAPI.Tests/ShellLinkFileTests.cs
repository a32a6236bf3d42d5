/*
 * Tests ShellLinkFile against shortcut files that Link builds byte by byte. The tests cover
 * reading the target, arguments and working folder, resolving a target that has moved next to the
 * link, and rejecting a file that is not a shortcut.
 */
using System;
using System.IO;
using System.Text;
using NUnit.Framework;
using Sage.UI.WindowsAPI;

namespace Sage.UI.WindowsAPI.Tests
{
    [TestFixture]
    public class ShellLinkFileTests
    {
        /// <summary>
        /// A shortcut with a LinkInfo local path and unicode working folder and arguments.
        /// </summary>
        private static byte[] Link(string target, string relative, string workDir, string args)
        {
            var s = new MemoryStream();
            var w = new BinaryWriter(s);
            // The header is 0x4C bytes in total: the 4-byte size value, 16 zero bytes, the 4-byte
            // flag word, then 0x4C - 24 = 52 zero bytes.
            w.Write(0x4C); w.Write(new byte[16]);
            w.Write(0x02 | 0x08 | 0x10 | 0x20 | 0x80);
            w.Write(new byte[0x4C - 24]);
            // The path bytes include their own terminator and use the system default code page.
            byte[] path = Encoding.Default.GetBytes(target + "\0");
            // Seven 4-byte ints make a 28-byte block header, so the path begins at offset 28 and
            // the zero byte after it at 28 + path.Length. The block size, 28 + path.Length + 1,
            // covers both.
            w.Write(28 + path.Length + 1); w.Write(28); w.Write(1); w.Write(0); w.Write(28); w.Write(0); w.Write(28 + path.Length);
            w.Write(path); w.Write((byte)0);
            foreach (string text in new[] { relative, workDir, args })
            {
                // Each string is a 16-bit character count followed by UTF-16 bytes with no
                // terminator, in the order relative path, working folder, arguments.
                w.Write((ushort)text.Length); w.Write(Encoding.Unicode.GetBytes(text));
            }
            return s.ToArray();
        }

        [Test]
        public void ReadsTargetArgumentsAndWorkingFolder()
        {
            string lnk = Path.GetTempFileName();
            File.WriteAllBytes(lnk, Link(@"C:\Apps\tool.exe", @"..\Apps\tool.exe", @"C:\Apps", "/run now"));
            var link = new ShellLinkFile();
            link.Open(lnk);
            Assert.AreEqual(@"C:\Apps\tool.exe", link.GetPath());
            Assert.AreEqual("/run now", link.GetArguments());
            Assert.AreEqual(@"C:\Apps", link.GetWorkingDirectory());
            link.Close();
        }

        [Test]
        public void ResolveFindsMovedTargetBesideTheLink()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string target = Path.Combine(dir, "tool.exe");
            File.WriteAllText(target, "");
            string lnk = Path.Combine(dir, "tool.lnk");
            // The stored target doesn't exist, but the relative path names the file beside the
            // link, which Resolve is expected to settle on.
            File.WriteAllBytes(lnk, Link(@"Z:\gone\tool.exe", @".\tool.exe", "", ""));
            var link = new ShellLinkFile();
            link.Open(lnk);
            // IntPtr.Zero passes no window handle.
            link.Resolve(IntPtr.Zero);
            Assert.AreEqual(target, link.GetPath());
        }

        [Test]
        public void OpenRejectsFileThatIsNoShortcut()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "not a link, just text long enough to pass the header length check.......");
            Assert.Throws<InvalidDataException>(() => new ShellLinkFile().Open(file));
        }
    }
}
