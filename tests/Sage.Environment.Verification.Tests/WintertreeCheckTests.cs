/*
 * Runs the spell-check setup check end to end against temporary folders and the current-user
 * registry. Setup writes two source dictionaries into the data folder's Wininst folder and
 * redirects the application data folder through environment variables. It also places two empty
 * main lexicon files in a shared WinTree folder and deletes the settings key. The check then
 * copies the dictionaries into the user folder and fills blank registry values. The tests cover a
 * first run, a rerun over edited files and values, and a run with a missing source dictionary.
 */
using System;
using System.IO;
using Microsoft.Win32;
using NUnit.Framework;
using Sage.Configuration;
using Sage.Environment.Verification.ObjectModel;

namespace Sage.Environment.Verification.Tests
{
    /// <summary>
    /// The spell checker check, reached as the system check host reaches it: through the assembly's
    /// SystemCheckFactory. HKCU is Mono's file-backed registry here.
    /// </summary>
    [TestFixture]
    public class WintertreeCheckTests
    {
        /// <summary>
        /// Both setup and teardown delete this key, so every test starts with no lexicon values.
        /// </summary>
        const string SsceKey = @"Software\Sage\Sage 50 Shared\ssce\1033";
        string root;
        string userFolder;
        string lexFolder;

        [SetUp]
        public void CreateFolders()
        {
            root = Path.Combine(Path.GetTempPath(), "WintertreeTests" + Guid.NewGuid().ToString("N"));
            var wininst = Path.Combine(root, "data", "Wininst");
            Directory.CreateDirectory(wininst);
            File.WriteAllText(Path.Combine(wininst, "username.ud0"), "user words");
            File.WriteAllText(Path.Combine(wininst, "Corrections.UserDictionary"), "corrections");
            System.Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", Path.Combine(root, "data"));
            System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "appdata"));
            System.Environment.SetEnvironmentVariable("APPDATA", Path.Combine(root, "appdata"));
            // APPDATA and XDG_CONFIG_HOME are set before this line so that the application data
            // folder, and the user dictionary folder inside it, follow the temporary root.
            userFolder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Solvinor Office");

            // The lexicon folder lives in the shared folder, not under root, so teardown has to
            // delete it separately.
            lexFolder = Paths.SharedFolderItem("WinTree");
            Directory.CreateDirectory(lexFolder);
            // The contents of these files are never asserted. Only their names are expected in
            // MainLexFiles.
            File.WriteAllText(Path.Combine(lexFolder, "ssceam.sce"), string.Empty);
            File.WriteAllText(Path.Combine(lexFolder, "ssceam2.sce"), string.Empty);
            // Passing false means no exception is thrown when the key does not exist yet.
            Registry.CurrentUser.DeleteSubKeyTree(SsceKey, false);
        }

        [TearDown]
        public void RemoveFolders()
        {
            Registry.CurrentUser.DeleteSubKeyTree(SsceKey, false);
            Directory.Delete(lexFolder, true);
            Directory.Delete(root, true);
            System.Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", null);
        }

        /// <summary>
        /// Builds the checks the way the host does and asserts that the factory yields exactly one.
        /// A second check in the assembly would therefore fail every test here.
        /// </summary>
        static ISystemCheck CreateCheck()
        {
            var checks = new SystemCheckFactory().CreateSystemChecks();
            Assert.That(checks.Count, Is.EqualTo(1));
            return checks[0];
        }

        [Test]
        public void CopiesTheMissingDictionariesAndFillsTheBlankLexiconSettings()
        {
            var check = CreateCheck();
            var result = check.Execute();

            Assert.That(result.Passed, Is.True);
            Assert.That(result.Message, Is.EqualTo("Dictionary files were copied (common corrections), and settings have been applied."));
            Assert.That(File.ReadAllText(Path.Combine(userFolder, "username.ud0")), Is.EqualTo("user words"));
            Assert.That(File.ReadAllText(Path.Combine(userFolder, "Corrections.UserDictionary")), Is.EqualTo("corrections"));
            using (var key = Registry.CurrentUser.OpenSubKey(SsceKey))
            {
                Assert.That(key.GetValue("LastSelectedLex"), Is.EqualTo("username.ud0"));
                Assert.That(key.GetValue("MainLexPath"), Is.EqualTo(lexFolder));
                // The two main lexicon files may be listed in either order, so both orders are
                // accepted.
                Assert.That(key.GetValue("MainLexFiles"), Is.EqualTo("ssceam.sce, 'ssceam2.sce'").Or.EqualTo("ssceam2.sce, 'ssceam.sce'"));
                Assert.That(key.GetValue("UserLexFiles"), Is.EqualTo("'username.ud0', 'Corrections.UserDictionary'"));
                Assert.That(key.GetValue("UserLexPath"), Is.EqualTo(userFolder));
                // Defaults written into the blank key: MinSuggestDepth 50 and IgnoreAllCapsWords
                // 0.
                Assert.That(key.GetValue("MinSuggestDepth"), Is.EqualTo(50));
                Assert.That(key.GetValue("IgnoreAllCapsWords"), Is.EqualTo(0));
            }
        }

        [Test]
        public void KeepsExistingFilesAndValuesAndFillsOnlyTheBlankOnes()
        {
            // The first run fills the key and copies the files. The test then edits one copied
            // dictionary, sets UserLexPath and blanks MainLexFiles, to see what a second run
            // keeps.
            CreateCheck().Execute();
            File.WriteAllText(Path.Combine(userFolder, "username.ud0"), "edited");
            using (var key = Registry.CurrentUser.CreateSubKey(SsceKey))
            {
                key.SetValue("UserLexPath", "/home/user/lex");
                key.SetValue("MainLexFiles", string.Empty);
            }

            var check = CreateCheck();
            var result = check.Execute();

            Assert.That(result.Passed, Is.True);
            Assert.That(result.Message, Is.EqualTo("All dictionary files have been copied, and settings have been applied."));
            // The edited dictionary survives, so existing files are not overwritten. UserLexPath
            // keeps its value, while the blanked MainLexFiles is filled again.
            Assert.That(File.ReadAllText(Path.Combine(userFolder, "username.ud0")), Is.EqualTo("edited"));
            using (var key = Registry.CurrentUser.OpenSubKey(SsceKey))
            {
                Assert.That(key.GetValue("UserLexPath"), Is.EqualTo("/home/user/lex"));
                StringAssert.Contains("ssceam", (string)key.GetValue("MainLexFiles"));
            }

            // With every lexicon value set, the registry is left alone.
            result = check.Execute();
            // This Execute reuses the check from the second run, so it sees every value that run
            // filled in.
            Assert.That(check.Details, Has.Member("Spell check engine configuration settings are already defined."));
            Assert.That(check.Details, Has.No.Member("Applied default spell check engine configuration settings."));
        }

        [Test]
        public void AMissingSourceDictionaryFailsTheCheck()
        {
            // Deleting one of the two source dictionaries makes the copy fail partway: the other
            // dictionary is still copied, the FileNotFoundException escapes Execute, and the last
            // Details entry records the failure.
            File.Delete(Path.Combine(root, "data", "Wininst", "Corrections.UserDictionary"));
            var check = CreateCheck();

            Assert.Throws<FileNotFoundException>(() => check.Execute());
            Assert.That(File.Exists(Path.Combine(userFolder, "username.ud0")), Is.True);
            StringAssert.StartsWith("Failed to copy", check.Details[check.Details.Count - 1]);
        }
    }
}
