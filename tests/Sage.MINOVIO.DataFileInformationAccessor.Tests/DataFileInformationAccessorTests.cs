/*
 * Tests the COM wrapper over the data file table that is read from TS.NAM in the accounting
 * miscellaneous folder. One-time setup points the data folder variable at a fresh temp folder and
 * writes three lines there. Only then does it create the wrapper, because the file is read once;
 * each test then reads the record of its own line. The cases cover splitting on whitespace,
 * skipping a blank line, option keywords that set flags without taking a code position, and the
 * file codes given to the names that follow.
 */
using System;
using System.IO;
using NUnit.Framework;
using Sage.Configuration;
using Sage.MINOVIO.DataFileInformationAccessor;
using Sage.MINOVIO.DataFileInformationAccessor.ComCallableWrappers;

namespace Sage.MINOVIO.DataFileInformationAccessor.Tests
{
    // TS.NAM is read once per AppDomain, so one file holds every case and each test reads its own line.
    [TestFixture]
    public class DataFileInformationAccessorTests
    {
        /// <summary>
        /// Shared by all tests; created only after TS.NAM exists.
        /// </summary>
        private IDataFileInformationAccessor _accessor;

        [OneTimeSetUp]
        public void WriteTsNam()
        {
            string data = Path.Combine(Path.GetTempPath(), "dfia-" + Guid.NewGuid().ToString("N"));
            // Set before the miscellaneous folder path is read on the next line, so the file lands
            // where the accessor will look.
            Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", data);
            string misc = Paths.Accounting.MiscellaneousFolder;
            Directory.CreateDirectory(misc);
            // Fields split on runs of spaces and tabs, since the first line mixes two spaces and a
            // tab. The blank line yields no record, so there are two records and the third line is
            // index 1.
            File.WriteAllLines(Path.Combine(misc, "TS.NAM"), new[] {
                "glx  GL_ACCOUNT\tnamed DLL_REQ Master History",
                "",
                "arc AR_CUSTOMER GLOBAL A B NO_SEC C D E F",
            });
            _accessor = new DataFileInformationAccessorWrapper();
        }

        [Test]
        public void ComAccessorReadsOneRecordPerLineWithFlagsAndCodes()
        {
            Assert.That(_accessor.DataFileInformationCount, Is.EqualTo(2));
            IDataFileInformationRecord gl = _accessor.getDataFileInformationRecord(0);
            Assert.That(gl.FileExtension, Is.EqualTo("glx"));
            // The application abbreviation is the part of the file type before the underscore: GL
            // from GL_ACCOUNT.
            Assert.That(gl.ApplicationAbbreviation, Is.EqualTo("GL"));
            Assert.That(gl.FileType, Is.EqualTo("GL_ACCOUNT"));
            Assert.That(gl.IsNamed && gl.IsDllRequired, Is.True);
            Assert.That(gl.IsPrenamed || gl.IsGlobal || gl.DisallowDirectory, Is.False);
            // The named and DLL_REQ options take no code position, so Master is code 1 and History
            // is code 2.
            Assert.That(gl.DataFileInformationCodeCount, Is.EqualTo(2));
            Assert.That(gl.getDataFileInformationCode(1).FileName, Is.EqualTo("History"));
            Assert.That(gl.getDataFileInformationCode(1).FileCode, Is.EqualTo(2));
        }

        [Test]
        public void GlobalImpliesPrenamedAndNoDirectory_OptionsTakeNoCodePosition_SixthNameDropped()
        {
            IDataFileInformationRecord ar = _accessor.getDataFileInformationRecord(1);
            Assert.That(ar.IsGlobal && ar.IsPrenamed && ar.DisallowDirectory && ar.NoSecurity, Is.True);
            // GLOBAL and NO_SEC are options, which leaves the names A to F; only five are kept, so
            // F is dropped.
            Assert.That(ar.DataFileInformationCodeCount, Is.EqualTo(5));
            Assert.That(ar.getDataFileInformationCode(2).FileName, Is.EqualTo("C"));
            // Codes double with each position: A=1, B=2, C=4, D=8, E=16. Index 2 therefore gives 4
            // and index 4 gives 16.
            Assert.That(ar.getDataFileInformationCode(2).FileCode, Is.EqualTo(4));
            Assert.That(ar.getDataFileInformationCode(4).FileName, Is.EqualTo("E"));
            Assert.That(ar.getDataFileInformationCode(4).FileCode, Is.EqualTo(16));
        }

        [Test]
        public void IndexPastTheEndThrows()
        {
            // With two records, index 2 is one past the end.
            Assert.Throws<ArgumentOutOfRangeException>(() => _accessor.getDataFileInformationRecord(2));
        }
    }
}
