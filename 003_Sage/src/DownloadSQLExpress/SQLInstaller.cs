/*
 * Describes a built-in catalogue of SQL Server Express installers, keyed by version and
 * architecture, and checks whether a file on disk matches one of its entries. The static
 * constructor fills KnownInstaller once, before the type is first used. AvailableVersions and
 * AvailableBits read distinct values back out of it so a caller can build a key.
 * IsValidExtractFile passes an entry's checksum, signer name and size to IsExpectedFile, which
 * waits for the file to become readable, compares its size, hashes it with ComputeChecksum and
 * then inspects its signing certificate. Every failure on that path yields false rather than an
 * exception.
 */
using Sage.Diagnostics;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;

namespace DownloadSQLExpress
{
    /// <summary>
    /// A SQL Express installer that can be used to install or upgrade a SQL Express instance.
    /// </summary>
    public class SQLInstaller
    {
        /// <summary>
        /// Gets the known installer.
        /// </summary>
        /// <value>The known installer.</value>
        public static Dictionary<String, SQLInstaller> KnownInstaller;

        static SQLInstaller()
        {
            // Dictionary.Add throws on a duplicate key, and an exception here would leave the
            // whole type unable to initialize, so each key below must stay distinct.
            SQLInstaller.KnownInstaller = new Dictionary<String, SQLInstaller>();
            // Keys join Version and Architecture with a broken-bar character, e.g. "2014¦32", so a
            // caller building a lookup key must use that same separator.
            SQLInstaller.KnownInstaller.Add(
                "2016¦64",
                new SQLInstaller {
                    Version = "2016",
                    Name = "Microsoft SQL Server 2016 Express 64-bit",
                    FileName = "SQLEXPRADV_x64_ENU.exe",
                    Uri = "https://download.microsoft.com/download/9/0/7/907AD35F-9F9C-43A5-9789-52470555DB90/ENU/SQLEXPRADV_x64_ENU.exe",
                    FileSize = 1316676784,
                    ExtractChecksum = "5207C66A4E68444F527A5D4CCAA33920",
                    SetupChecksum = "",
                    CompanyName = "Microsoft Corporation",
                    Architecture = "64"
                });

            // This entry has the same FileName as the 2016 64-bit one, so the name alone cannot
            // tell the two downloads apart; FileSize and ExtractChecksum are what distinguish them
            // in IsValidExtractFile.
            SQLInstaller.KnownInstaller.Add(
                "2014¦64",
                new SQLInstaller {
                    Version = "2014",
                    Name = "Microsoft SQL Server 2014 Express with Advanced Services 64-bit",
                    FileName = "SQLEXPRADV_x64_ENU.exe",
                    Uri = "http://download.microsoft.com/download/E/A/E/EAE6F7FC-767A-4038-A954-49B8B05D04EB/ExpressAdv%2064BIT/SQLEXPRADV_x64_ENU.exe",
                    FileSize = 1202918472,
                    ExtractChecksum = "AD1FF5CE286378CC638AC3B5CC015D52",
                    SetupChecksum = "F6149C4C2C189C9D27E6E55A0017A7A0",
                    CompanyName = "Microsoft Corporation",
                    Architecture = "64"
                });

            SQLInstaller.KnownInstaller.Add(
                "2014¦32",
                new SQLInstaller {
                    Version = "2014",Name = "Microsoft SQL Server 2014 Express with Advanced Services 32-bit",
                    FileName = "SQLEXPRADV_x86_ENU.exe",
                    Uri = "http://download.microsoft.com/download/E/A/E/EAE6F7FC-767A-4038-A954-49B8B05D04EB/ExpressAdv%2032BIT/SQLEXPRADV_x86_ENU.exe",
                    FileSize = 1179270072,
                    ExtractChecksum = "5AE5BA0A1B79ECFAC2C5604EE9FB54D2",
                    SetupChecksum = "87B2EDA96BEDE81813C2CE83F3F65700",
                    CompanyName = "Microsoft Corporation",
                    Architecture = "32"
                });

            // CompanyName here is "Microsoft" rather than "Microsoft Corporation"; because
            // IsExpectedFile matches the certificate subject by prefix, a subject beginning
            // "CN=Microsoft Corporation" still satisfies this entry.
            SQLInstaller.KnownInstaller.Add(
                "2012¦64",
                new SQLInstaller {
                    Version = "2012",
                    Name = "Microsoft SQL Server 2012 Express with Tools 64-bit",
                    FileName = "SQLEXPRWT_x64_ENU.exe",
                    Uri = "http://download.microsoft.com/download/8/D/D/8DD7BDBA-CEF7-4D8E-8C16-D9F69527F909/ENU/x64/SQLEXPRWT_x64_ENU.exe",
                    FileSize = 702474328,
                    ExtractChecksum = "B49230C6CA37250048BB96FDCD26975E",
                    SetupChecksum = "",
                    CompanyName = "Microsoft",
                    Architecture = "64"
                });

            SQLInstaller.KnownInstaller.Add(
                "2012¦32",
                new SQLInstaller {
                    Version = "2012",
                    Name = "Microsoft SQL Server 2012 Express with Tools 32-bit",
                    FileName = "SQLEXPRWT_x86_ENU.exe",
                    Uri = "http://download.microsoft.com/download/8/D/D/8DD7BDBA-CEF7-4D8E-8C16-D9F69527F909/ENU/x86/SQLEXPRWT_x86_ENU.exe",
                    FileSize = 740417112,
                    ExtractChecksum = "89FCE653E36EA384DE70E9CA9382A89E",
                    SetupChecksum = "",
                    CompanyName = "Microsoft",
                    Architecture = "32"
                });

            // Shares its FileName with the 2012 64-bit entry, so again only size and checksum
            // separate the two files.
            SQLInstaller.KnownInstaller.Add(
                "2008R2¦64",
                new SQLInstaller {
                    Version = "2008R2",
                    Name = "Microsoft SQL Server 2008 R2 Express with Tools 64-bit",
                    FileName = "SQLEXPRWT_x64_ENU.exe",
                    Uri = "http://download.microsoft.com/download/0/4/B/04BE03CD-EAF3-4797-9D8D-2E08E316C998/SQLEXPRWT_x64_ENU.exe",
                    FileSize = 357075912,
                    ExtractChecksum = "E0BFB59C47E6147851D06117A04E4EE3",
                    SetupChecksum = "",
                    CompanyName = "Microsoft",
                    Architecture = "64"
                });

            SQLInstaller.KnownInstaller.Add(
                "2008R2¦32",
                new SQLInstaller {
                    Version = "2008R2",
                    Name = "Microsoft SQL Server 2008 R2 Express with Tools 32-bit",
                    FileName = "SQLEXPRWT_x86_ENU.exe",
                    Uri = "http://download.microsoft.com/download/0/4/B/04BE03CD-EAF3-4797-9D8D-2E08E316C998/SQLEXPRWT_x86_ENU.exe",
                    FileSize = 333840840,
                    ExtractChecksum = "2F175764965DBAF15F17423627EF901F",
                    SetupChecksum = "",
                    CompanyName = "Microsoft",
                    Architecture = "32"
                });

            return;
        }

        /// <summary>
        /// Collects each distinct Version across all entries; for the entries above, the distinct
        /// set is 2016, 2014, 2012 and 2008R2.
        /// </summary>
        public static List<String> AvailableVersions()
        {
            var versions = new List<String>();

            foreach (var installer in SQLInstaller.KnownInstaller.Values) {
                if (!versions.Contains(installer.Version)) {
                    versions.Add(installer.Version);
                }
            }

            return versions;
        }

        /// <summary>
        /// Same pattern over Architecture; the entries above yield the two strings "64" and "32".
        /// These are the second half of a KnownInstaller key, not numbers.
        /// </summary>
        public static List<String> AvailableBits()
        {
            var bits = new List<String>();

            foreach (var installer in SQLInstaller.KnownInstaller.Values) {
                if (!bits.Contains(installer.Architecture)) {
                    bits.Add(installer.Architecture);
                }
            }

            return bits;
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>The version.</value>
        public String Version { get; private set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public String Name { get; private set; }

        /// <summary>
        /// Gets the URI. This is where the installer can be downloaded from.
        /// </summary>
        /// <value>The URI.</value>
        public String Uri { get; private set; }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public String FileName { get; private set; }

        /// <summary>
        /// Gets the size of the file.
        /// </summary>
        /// <value>The size of the file.</value>
        public long FileSize { get; private set; }

        /// <summary>
        /// Gets the extract checksum.
        /// </summary>
        /// <value>The extract checksum.</value>
        public String ExtractChecksum { get; private set; }

        /// <summary>
        /// Gets the setup checksum.
        /// </summary>
        /// <value>The setup checksum.</value>
        public String SetupChecksum { get; private set; }

        /// <summary>
        /// Gets the name of the company.
        /// </summary>
        /// <value>The name of the company.</value>
        public String CompanyName { get; private set; }

        /// <summary>
        /// Gets the architecture.
        /// </summary>
        /// <value>The architecture.</value>
        public String Architecture { get; private set; }


        /// <summary>
        /// Determines whether [is valid extract file] [the specified filename].
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns><c>true</c> if [is valid extract file] [the specified filename]; otherwise, <c>false</c>.</returns>
        public Boolean IsValidExtractFile(String filename)
        {
            // Checks a candidate file against this entry's ExtractChecksum, CompanyName and
            // FileSize; all three must match for true.
            return SQLInstaller.IsExpectedFile(filename, this.ExtractChecksum, this.CompanyName, this.FileSize);
        }

        /// <summary>
        /// Determines whether [is expected file] [the specified filename].
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="expectedChecksum">The expected checksum.</param>
        /// <param name="companyName">Name of the company.</param>
        /// <param name="expectedSize">The expected size.</param>
        /// <returns><c>true</c> if [is expected file] [the specified filename]; otherwise, <c>false</c>.</returns>
        private static Boolean IsExpectedFile(String filename, String expectedChecksum, String companyName, Int64 expectedSize = 0)
        {
            // Any exception from opening, hashing or reading the certificate is logged and falls
            // through to return false, so callers never see an exception from this check.
            try {
                if (File.Exists(filename)) {
                    // Waits up to 61 attempts about a second apart (spin count 60, see
                    // FileIsAccessible), so a file that is briefly held open elsewhere is not
                    // rejected at once.
                    if (SQLInstaller.FileIsAccessible(filename, 60)) {
                        var file = new FileInfo(filename);

                        // An expectedSize of 0 skips the size check; otherwise the length must
                        // match exactly, which rejects a wrong-sized file before hashing more than
                        // a gigabyte.
                        if (expectedSize == 0 || file.Length == expectedSize) {
                            // ComputeChecksum returns 32 uppercase hex digits and == compares
                            // ordinally, so expectedChecksum must be uppercase with no separators
                            // to match. Because && short-circuits, AuthenticodeTools.IsTrusted
                            // runs only when the hash already matches.
                            if (SQLInstaller.ComputeChecksum(filename) == expectedChecksum &&
                                AuthenticodeTools.IsTrusted(filename)) {
                                // Reads the signer certificate from the file's embedded signature;
                                // this throws for an unsigned file, and the outer catch turns that
                                // into false.
                                var certificate = X509Certificate.CreateFromSignedFile(filename);

                                // The subject must begin with the company name as the common name,
                                // either bare (CN=Microsoft Corporation, O=...) or in double
                                // quotes, the form distinguished names use when a value contains
                                // special characters.
                                if (certificate.Subject.StartsWith(
                                    String.Format("CN={0}",
                                    companyName)) ||
                                    certificate.Subject.StartsWith(
                                    String.Format("CN=\"{0}\"",
                                    companyName))) {
                                    return true;
                                }
                            }
                        }
                    }
                    else {
                        // Reached only after FileIsAccessible has used up all its retries.
                        Log.Diagnostic("Unable to aquire read access to file: {0}", filename);
                    }
                }
            }
            catch (Exception ex) {
                Log.Exception(ex);
            }

            // Reached on a missing or unreadable file, any mismatch in size, hash, signature or
            // subject, or a caught exception.
            return false;
        }

        /// <summary>
        /// Computes the checksum.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns>String.</returns>
        private static String ComputeChecksum(String filename)
        {
            // Opens with FileShare.Read so other readers are not blocked, and hashes the file as a
            // stream rather than loading it into memory.
            var file = new FileInfo(filename);

            using (var md5 = MD5.Create()) {
                using (var stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.Read)) {
                    // BitConverter.ToString gives "AB-CD-EF..."; removing the dashes and
                    // uppercasing with the invariant culture turns the 16 hash bytes into 32
                    // characters such as "ABCDEF...".
                    return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", String.Empty).ToUpper(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Files the is accessible.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="spinCount">The spin count.</param>
        /// <returns><c>true</c> if [is accessible] [the specified filename]; otherwise, <c>false</c>.</returns>
        private static Boolean FileIsAccessible(String filename, Int32 spinCount)
        {
            // Returns true as soon as one open for reading succeeds. Each failed attempt is logged
            // and followed by a one-second sleep. The post-decrement test allows spinCount + 1
            // attempts in total: spinCount 0 gives one attempt, and 60 gives 61, taking about 61
            // seconds before false is returned.
            try {
                do {
                    try {
                        // The handle is disposed at once; this open only probes access and holds
                        // nothing open for the later reads in IsExpectedFile.
                        using (File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                            return true;
                        }
                    }
                    catch (Exception ex) {
                        Log.Exception(ex);
                    }

                    // Wait 1 seconds to give the file time to close
                    Thread.Sleep(1000);
                } while (spinCount-- > 0);
            }
            catch (Exception ex) {
                // Catches failures outside the inner open, such as Thread.Sleep being interrupted,
                // and turns them into false.
                Log.Exception(ex);
            }

            return false;
        }

    }
}
