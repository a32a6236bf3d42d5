/*
 * Loads the TS.NAM table from the accounting miscellaneous folder once, in the static constructor,
 * into a shared list of records. Each non-blank line gives a file extension and a file type,
 * followed by keywords that set flags and other words that become codes with power-of-two values,
 * at most five per line. Errors while loading are logged and rethrown, so the failure surfaces as
 * a TypeInitializationException on first use of the class. Records then hand out their codes by
 * index through the same interfaces the COM wrapper uses.
 */
using System;
using System.Collections;
using System.IO;
using Sage.Configuration;
using Sage.Diagnostics;

/// <summary>Accesses both data file information and its codes</summary>

namespace Sage.MINOVIO.DataFileInformationAccessor {

    public static class DataFileInformationAccessor {
        /// <summary>The maximum number of names returned from the accessor</summary>
        private const int MAX_NUM_NAMES = 5;

        /// <summary>The collection of data file information objects</summary>
        private static ArrayList _dataFileInformationRecords;

        /// <summary>Initializes the DataFileInformationAccessor class.</summary>
        static DataFileInformationAccessor() {
            // The runtime runs this once, before the first member access, so reading the property
            // through the wrapper is what triggers the file read.
            InitDataFileInformation();
        }

        /// <summary>Initializes the data file information accessor object.</summary>
        private static void InitDataFileInformation() {
            // The list is created only once; a repeated call keeps the same instance, and the fill
            // step clears it first.
            if (_dataFileInformationRecords == null) {
                _dataFileInformationRecords = new ArrayList();
            }
            try {
                FillDataFileInformationAccessorObjects();
            }
            catch (Exception ex) {
                EventLogger.LogException(ex);
                // Because this runs under the static constructor, a rethrown exception leaves the
                // type unusable for the rest of the process.
                throw ex;
            }
        }

        /// <summary>Fills the data file information accessor objects.</summary>
        private static void FillDataFileInformationAccessorObjects() {
            // Clearing first keeps a repeated fill from adding every line twice.
            _dataFileInformationRecords.Clear();
            // A missing file throws here, and that exception is logged and rethrown by
            // InitDataFileInformation.
            TextReader file = new StreamReader(Path.Combine(Paths.Accounting.MiscellaneousFolder, "TS.NAM"));
            string line;
            while ((line = file.ReadLine()) != null) {
                DataFileInformationRecord dataFileRecord = new DataFileInformationRecord();
                // Consecutive separators produce empty tokens, so "ab1  DATA\tNAMED" splits into
                // "ab1", "", "DATA", "NAMED", and NextNonEmpty skips the empty entry.
                string[] tokens = line.Trim().Split(new char[] { ' ', '\t' });
                int index = 0;
                dataFileRecord.FileExtension = NextNonEmpty(tokens, ref index);
                // A blank line, or one made only of spaces and tabs, yields null here and adds no
                // record.
                if (dataFileRecord.FileExtension == null) {
                    continue;
                }
                // An extension shorter than two characters makes Substring throw, which stops the
                // whole load.
                dataFileRecord.ApplicationAbbreviation = dataFileRecord.FileExtension.Substring(0, 2).ToUpper();
                // If the line holds only an extension, FileType is left null.
                dataFileRecord.FileType = NextNonEmpty(tokens, ref index);
                // Counts the codes taken from this line; it sets each code's bit and enforces
                // MAX_NUM_NAMES.
                int fileCodeIndex = 0;

                // A line ending in separators leaves index below tokens.Length, so NextNonEmpty
                // can return null here as well.
                while (index < tokens.Length) {
                    string optionOrValueName = NextNonEmpty(tokens, ref index);
                    if (optionOrValueName == null) {
                        break;
                    }
                    // Keywords match regardless of case, while code names keep their original
                    // spelling.
                    switch (optionOrValueName.ToUpper()) {
                        case "PRENAMED":
                            dataFileRecord.IsPrenamed = true;
                            break;
                        case "NAMED":
                            dataFileRecord.IsNamed = true;
                            break;
                        case "NO_DCT":
                            dataFileRecord.NoDict = true;
                            break;
                        case "DLL_REQ":
                            dataFileRecord.IsDllRequired = true;
                            break;
                        case "EXT_DISALLOW_DIRECTORY":
                            dataFileRecord.DisallowDirectory = true;
                            // This keyword also implies IsPrenamed.
                            dataFileRecord.IsPrenamed = true;
                            break;
                        case "ALLOW_DIRECTORY":
                            dataFileRecord.AllowDirectory = true;
                            break;
                        case "NO_SEC":
                            dataFileRecord.NoSecurity = true;
                            break;
                        case "USE_RLS":
                            dataFileRecord.UseRLS = true;
                            break;
                        case "GLOBAL":
                            dataFileRecord.IsGlobal = true;
                            // Flags are only ever set and never cleared, so the order of keywords
                            // on a line does not change the result.
                            dataFileRecord.IsPrenamed = true;
                            dataFileRecord.DisallowDirectory = true;
                            break;
                        default:
                            // Any word that is not a keyword becomes a code, and names beyond the
                            // fifth are dropped without notice.
                            if (fileCodeIndex < MAX_NUM_NAMES) {
                                DataFileInformationCode dataFileInfoCode = new DataFileInformationCode();
                                // The first name gets 1, then 2, 4, 8 and 16, so the codes can be
                                // combined as bit flags.
                                dataFileInfoCode.FileCode = Convert.ToInt32(Math.Pow(2, fileCodeIndex));
                                dataFileInfoCode.FileName = optionOrValueName;
                                dataFileRecord.DataFileInformationCodes.Add(dataFileInfoCode);
                                ++fileCodeIndex;
                            }
                            break;
                    }
                }
                // A record is added even when the line carries no codes or options.
                _dataFileInformationRecords.Add(dataFileRecord);
            }
        }


        /// <summary>Gets the data file information records.</summary>
        /// <value>The data file information records.</value>
        public static ArrayList DataFileInformationRecords {
            // This returns the live list, not a copy, so any change a caller makes is visible to
            // every other reader, the COM wrapper included.
            get { return _dataFileInformationRecords; }
        }

        /// <summary>Gets the next non empty string.</summary>
        /// <param name="tokens">The tokens.</param>
        /// <param name="index">The index.</param>
        private static string NextNonEmpty(string[] tokens, ref int index) {
            // Advances past null or empty tokens, so index only ever grows.
            while (index < tokens.Length && (tokens[index] == null || tokens[index] == string.Empty)) {
                index++;
            }
            // If only empty tokens are left, index equals tokens.Length here and null is returned.
            if (index >= tokens.Length) {
                return null;
            }
            // The post-increment returns the current token and leaves index on the next one for
            // the following call.
            return tokens[index++];
        }
    }

    //=================================================================================
    public class DataFileInformationCode : IDataFileInformationCode {
        private int _fileCode;
        private string _fileName;

        //-----------------------------------------------------------------------------
        public int FileCode { get { return _fileCode; } set { _fileCode = value; } }
        public string FileName { get { return _fileName; } set { _fileName = value; } }
    }

    //=================================================================================
    public class DataFileInformationRecord : IDataFileInformationRecord {
        /// <summary>
        /// The list is assigned in the constructor, so DataFileInformationCodeCount and
        /// getDataFileInformationCode can rely on it being present.
        /// </summary>
        private ArrayList _dataFileInformationCodes = null;

        private bool _allowDirectory;
        private bool _disallowDirectory;
        private string _fileExtension;
        private string _fileType;
        private bool _isDllRequired;
        private bool _isGlobal;
        private bool _isNamed;
        private bool _isPrenamed;
        private bool _noDict;
        private bool _noSecurity;
        private bool _useRLS;
        private string _applicationAbbreviation;

        //-----------------------------------------------------------------------------
        public DataFileInformationRecord() {
            _dataFileInformationCodes = new ArrayList();
        }

        #region Public Properties

        //-----------------------------------------------------------------------------
        public ArrayList DataFileInformationCodes { get { return _dataFileInformationCodes; } }
        public bool AllowDirectory { get { return _allowDirectory; } set { _allowDirectory = value; } }
        /// <summary>
        /// Reads the live list, so the count matches whatever the parser added for this line.
        /// </summary>
        public int DataFileInformationCodeCount { get { return _dataFileInformationCodes.Count; } }
        public bool DisallowDirectory { get { return _disallowDirectory; } set { _disallowDirectory = value; } }
        public string FileExtension { get { return _fileExtension; } set { _fileExtension = value; } }
        public string FileType { get { return _fileType; } set { _fileType = value; } }
        public bool IsDllRequired { get { return _isDllRequired; } set { _isDllRequired = value; } }
        public bool IsGlobal { get { return _isGlobal; } set { _isGlobal = value; } }
        public bool IsNamed { get { return _isNamed; } set { _isNamed = value; } }
        public bool IsPrenamed { get { return _isPrenamed; } set { _isPrenamed = value; } }
        public bool NoDict { get { return _noDict; } set { _noDict = value; } }
        public bool NoSecurity { get { return _noSecurity; } set { _noSecurity = value; } }
        public bool UseRLS { get { return _useRLS; } set { _useRLS = value; } }

        //-----------------------------------------------------------------------------
        public IDataFileInformationCode getDataFileInformationCode(int index) {
            // An index outside 0 to DataFileInformationCodeCount minus one throws from the
            // ArrayList indexer.
            return _dataFileInformationCodes[index] as IDataFileInformationCode;
        }
        /// <summary>
        /// The parser fills this with the upper-cased first two characters of FileExtension.
        /// </summary>
        public string ApplicationAbbreviation { get { return _applicationAbbreviation; } set { _applicationAbbreviation = value; } }

        #endregion
    }
}
