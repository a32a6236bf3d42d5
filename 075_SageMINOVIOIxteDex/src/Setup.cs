/*
 * Shared static state and helpers for the Bratalin tasks: install path, vendor code, launch key
 * and task title, the company data folder layout, and string helpers for tax IDs, SQL quoting and
 * names. Saved work lives under DataFolderPath plus "Bratalin Forms", then the form name, then a
 * GUID folder. That folder holds config.ini with a "Company=" line and Drafts or Histories report
 * folders. GetSavedFedIDs scans the GUID folders to map tax IDs to folders, and
 * GetOutputFileGUIDFedIDDirectory reuses a match or creates a new GUID folder with a History-mode
 * config. pathToBratalinApp and FormReader cache on first read, so SetRelativePathToBratalinApp
 * must run before either is read.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Sage.Logging;
using Sage.Data.ELNETIA;

namespace Sage.MINOVIO.IxteDex
{
    public static class Setup
    {
        /// <summary>
        /// Must run before pathToBratalinApp is first read. That property caches its result, so
        /// later calls do not change it.
        /// </summary>
        public static void SetRelativePathToBratalinApp(string inputString)
        {
            _relativePathToBratalinApp = inputString;
        }

        public const string FormsFolderName = "Bratalin Forms";
        /// <summary>
        /// GetSavedFedIDs looks for a config.ini line starting with this text and takes the rest of
        /// the line as the tax ID.
        /// </summary>
        public const string CONFIG_INI_COMPANY_KEY = "Company=";
        private static BratalinFormsReader _formReader;
        public const string ConfigFile = "config.ini";
        /// <summary>
        /// GetOutputFullFilePath appends this. Files with this extension, compared without case, do
        /// not count as saved report data.
        /// </summary>
        private const string _outputFileExtension = ".aef";

        /// <summary>
        /// If the lookup fails and the user chooses to go on, no update check runs. Exceptions from
        /// either step reach the caller, which for forms is the Bratalin1099Form constructor.
        /// </summary>
        public static void UpdateBratalinIfNecessary()
        {
            if (Run.ValidateInternetConnection())
            {
                Run.DoUpdateIfNecessary();
            }
        }

        /// <summary>
        /// Returns CreateBratalinFolder's result: true when the folder already existed or was
        /// created.
        /// </summary>
        public static bool RegisterBratalin(string companyTaxId, string companyName, string strGuidFedIDFolder)
        {
            bool result = CreateBratalinFolder(strGuidFedIDFolder);
            return result;
		}

        /// <summary>
        /// Registers only when the category check or the registration code check fails, using the
        /// same year and month values as the check. Any exception is shown and logged and makes the
        /// result false.
        /// </summary>
        private static bool PerformBratalinRegistrationWithoutCreatingBratalinFolder(string companyTaxId, string companyName, string strGuidFedIDFolder)
        {
            bool result = false;
            string einMinusDashes = Setup.TruncateToNineDigits(companyTaxId);
            try
            {
                Registration bratalinRegister = new Registration(pathToBratalinApp);
                bratalinRegister.Initialize(pathToBratalinApp, Setup.VENDOR_CODE);

                if (!bratalinRegister.IsCategoryRegistered(einMinusDashes, Setup.VENDOR_CODE, CategoryEnum.HR, "", 2017, 12) || !bratalinRegister.HasValidRegCode(einMinusDashes))
                {
                    UserInfo ui = new UserInfo();
                    ui.CompanyName = companyName;
                    ui.Ein = einMinusDashes;
                    ui.CustomerIdentifier = null;
                    UserRegCode rc = new UserRegCode();
                    rc.Month = 12;
                    rc.Year = 2017;
                    rc.State1 = (char)0;
                    rc.State2 = (char)0; ;
                    rc.State3 = (char)0;
                    rc.CompanyTier = CompanyTierEnum.Unlimited;
                    rc.EmployeeTier = EmployeeTierEnum.Unlimited;
                    rc.FileOptEfile = 1;
                    rc.FileOptPrint = 1;
                    rc.PlainPaper = 1;
                    rc.CatFederal = 1;
                    rc.CatState = 1;
                    rc.CatW2 = 1;
                    rc.Cat1099 = 1;
                    rc.CatHumanResources = 1;
                    bratalinRegister.RegisterUserEx(ui,rc);
                }
                bratalinRegister.Dispose();
                result = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Registering Bratalin", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.WriteLogMessage("We are unable to register Bratalin - " + ex.Message, LogSeverity.Error, "Bratalin Tasks");
            }
            return result;
        }

        /// <summary>
        /// A failure shows a message box, writes a log entry and returns false; no exception leaves
        /// this method.
        /// </summary>
        public static bool CreateBratalinFolder(string strGuidFedIDFolder)
        {
            bool result = true;
            try
            {
                // Create the directory for the GUID created above
                if (!Directory.Exists(strGuidFedIDFolder))
                {
                    Directory.CreateDirectory(strGuidFedIDFolder);
                }
            }
            catch (Exception ex)
            {
                result = false;
                MessageBox.Show(ex.Message, "Error Creating Bratalin Folder", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.WriteLogMessage("We are unable to create Bratalin Folder - " + ex.Message, LogSeverity.Error, "Bratalin Tasks");
            }
            return result;
        }

        /// <summary>
        /// The first read parses forms.txt from the install folder and logs any warnings joined by
        /// commas. The reader is cached whether or not warnings occurred.
        /// </summary>
        public static BratalinFormsReader FormReader
        {
            get
            {
                if (_formReader == null)
                {
                    _formReader = new BratalinFormsReader();

                    List<string> validationResults = _formReader.ReadForms(pathToBratalinApp + "\\forms.txt");
                    if (validationResults.Any())
                    {
                        string warningMessage = string.Join(",", validationResults);
                        Log.WriteLogMessage(string.Format("The following warnings occurred: {0}", warningMessage), LogSeverity.Warning, "Bratalin Tasks");
                    }
                }
                return _formReader;
            }
        }

        /// <summary>
        /// Appended directly to the Program Files path with no separator, so it must begin with a
        /// backslash.
        /// </summary>
        private static string _relativePathToBratalinApp = "\\Bratalin Software\\Bratalin Forms\\MINOVIO";
        private static string _pathToBratalinApp = "";
        public static string pathToBratalinApp
        {
		
            get
            {
                if (string.IsNullOrEmpty(_pathToBratalinApp))
                {
                    // Runs only while the cached value is empty; after the first read,
                    // SetRelativePathToBratalinApp has no effect.
                    _pathToBratalinApp = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + _relativePathToBratalinApp;
                    if (string.IsNullOrEmpty(_pathToBratalinApp))
                    {
                        throw new BratalinErrorException(Properties.Resources.BratalinNotInstalled);
                    }
                }
                return _pathToBratalinApp;
            }
        }

        /// <summary>
        /// Returns DataFolderPath followed directly by "Bratalin Forms", plus "\" and the form name
        /// when one is given. No separator is inserted before "Bratalin Forms".
        /// </summary>
        private static string GetFormDataFolderOutputDirectory(string appName, string applicationOrFormBeingProcessed)
        {
            string outputFolder = DataFolderPath + FormsFolderName;
            if (applicationOrFormBeingProcessed != null && applicationOrFormBeingProcessed.Length > 0)
            {
                outputFolder = outputFolder + "\\" + applicationOrFormBeingProcessed;
            }

            return outputFolder;
        }

        /// <summary>
        /// In history mode an exact dashless key wins. Otherwise every saved entry is compared by
        /// FedIDsMatch. With no match a new GUID folder is chosen and its config.ini written.
        /// Example: "12-3456789" looks up key "123456789" first.
        /// </summary>
        public static string GetOutputFileGUIDFedIDDirectory(string appName, string applicationOrFormBeingProcessed, string CompanyFedID, bool isNonUSCompany, bool historyMode = false)
        {
            string strOutputFolder = GetFormDataFolderOutputDirectory(appName, applicationOrFormBeingProcessed);
            Dictionary<string, string> savedFedIDs = GetSavedFedIDs(appName, applicationOrFormBeingProcessed, CompanyFedID, isNonUSCompany);
            string fedIDMinusDashes = CompanyFedID.Replace("-", "");
            bool folderFound = false;

            if (historyMode && savedFedIDs.Count != 0 && savedFedIDs.ContainsKey(fedIDMinusDashes))
            {
                strOutputFolder = savedFedIDs[fedIDMinusDashes];
                folderFound = true;
            }
            else
            {
                string truncatedFedID = TruncateToNineDigits(fedIDMinusDashes);
                // No break, so when several saved folders match, the last one in dictionary order
                // is used.
                foreach (KeyValuePair<string, string> savedFedID in savedFedIDs)
                {
                    if (FedIDsMatch(savedFedID.Key, truncatedFedID))
                    {
                        strOutputFolder = savedFedID.Value;
                        folderFound = true;
                    }
                }
            }

            if (!folderFound)
            {
                string nonUSEin = isNonUSCompany ? CompanyFedID : "";
                // The new folder gets a fresh GUID name, and its config is written in History mode
                // whatever mode the caller uses.
                strOutputFolder = strOutputFolder + "\\" + Guid.NewGuid().ToString();
                ConfigurationFile config = new ConfigurationFile(strOutputFolder + "\\" + ConfigFile,
                    TruncateToNineDigits(CompanyFedID), eOperationMode.History, nonUSEin)
                {
                    DataFile = GetOutputFullFilePath(appName, strOutputFolder),
                    CompanyDirectory = strOutputFolder
                };
                config.WriteConfigurationFile();
            }

            return strOutputFolder;
        }

        /// <summary>
        /// For example, folder "F" and app "A" give "F\A.aef".
        /// </summary>
        public static string GetOutputFullFilePath(string appName, string strOutputFolder)
        {
            return strOutputFolder + "\\" + appName + _outputFileExtension;
        }       


        public static string Key
        {
            get
            {
                return "YOUR_LAUNCH_KEY";
            }
        }

        /// <summary>
        /// The wait cursor is set on construction. The arrow comes back only when the finalizer
        /// runs, which the garbage collector decides, not when the object leaves scope.
        /// </summary>
        public class WaitCursor
        {
            public WaitCursor()
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            }
            ~WaitCursor()
            {
                System.Windows.Forms.Cursor.Current = Cursors.Arrow;
            }
        }
		
		 /// <summary>
		 /// An empty match ID lists only GUID folders that have saved report data, keyed as
		 /// GetSavedFedIDs builds keys.
		 /// </summary>
		 public static Dictionary<string, string> GetFedIDHistoryList(string appName, string applicationOrFormBeingProcessed, bool isNonUSCompany)
        {
            return GetSavedFedIDs(appName, applicationOrFormBeingProcessed, string.Empty, isNonUSCompany);
        }

        /// <summary>
        /// Maps tax-ID keys to GUID folder paths. A non-empty fedIDtoMatch stops at the first
        /// matching folder, while an empty one lists every folder with saved reports. Keys come
        /// from the config.ini Company line, with dashes removed only when matched.
        /// </summary>
        private static Dictionary<string, string> GetSavedFedIDs(string appName, string applicationOrFormBeingProcessed, string fedIDtoMatch, bool isNonUSCompany)
        {
            string strOutputFolder = GetFormDataFolderOutputDirectory(appName, applicationOrFormBeingProcessed);
            Dictionary<string, string> fedIDList = new Dictionary<string, string>();

            try
            {
                if (Directory.Exists(strOutputFolder))
                {
                    string[] oldOutputFolders = Directory.GetDirectories(strOutputFolder);

                    if (oldOutputFolders.Length >= 1)
                    {
                        bool match = false;
                        foreach (string currentGUIDFolder in oldOutputFolders)
                        {
                            // When listing, a folder without saved reports is skipped; when
                            // matching, every folder with a config.ini is read.
                            List<string> savedReportsExist = Setup.SavedReportsExistFolders(currentGUIDFolder);
                            if (fedIDtoMatch.Length > 0 || savedReportsExist.Count > 0)
                            {
                                string configIniPath = currentGUIDFolder + "\\" + Setup.ConfigFile;
                                bool validConfigFile = System.IO.File.Exists(configIniPath);

                                if (validConfigFile)
                                {
                                    TextReader tr = new StreamReader(configIniPath);

                                    string line;
                                    bool foundLine = false;
                                    // Reads until the first Company= line; the remaining lines are
                                    // not used.
                                    while ((line = tr.ReadLine()) != null && !foundLine)
                                    {
                                        string lineToUse;
                                        lineToUse = line.Trim();
                                        string fedID = "";
                                        if (lineToUse != "" && lineToUse.StartsWith(Setup.CONFIG_INI_COMPANY_KEY))
                                        {
                                            foundLine = true;
                                            int startIndex = lineToUse.LastIndexOf(Setup.CONFIG_INI_COMPANY_KEY);
                                            fedID = lineToUse.Remove(startIndex, Setup.CONFIG_INI_COMPANY_KEY.Length);
                                            // Compared by FedIDsMatch, so dashes and characters
                                            // past the ninth digit do not matter.
                                            match = fedIDtoMatch.Length > 0 && FedIDsMatch(fedIDtoMatch, fedID);
                                            if (match || fedIDtoMatch.Length == 0)
                                            {
                                                // Dashes are stripped on a match so the key agrees
                                                // with the dashless lookup in
                                                // GetOutputFileGUIDFedIDDirectory.
                                                if (match)
                                                    fedID = fedID.Replace("-", "");

                                                if (isNonUSCompany && savedReportsExist.Count > 0)
                                                {
                                                    foreach (string savedReportsExistFolder in savedReportsExist)
                                                    {
                                                        // Non-US entries get one key per report folder. The
                                                        // subfolder directly under the GUID folder is
                                                        // appended, so GUID\X\Drafts gives the ID followed
                                                        // by "X"; GUID\Drafts gives the ID alone.
                                                        string tempFolder = savedReportsExistFolder.Replace(currentGUIDFolder + "\\", "");
                                                        tempFolder = tempFolder.IndexOf("\\") >= 0 ? tempFolder.Remove(tempFolder.IndexOf("\\")) : "";

                                                        string key = fedID + tempFolder;
                                                        // For these per-folder keys the first GUID folder to
                                                        // claim a key keeps it.
                                                        if (!fedIDList.ContainsKey(key))
                                                            fedIDList[key] = currentGUIDFolder;
                                                    }
                                                }
                                                else
                                                {

                                                    if (isNonUSCompany)
                                                    {
                                                        // Reached only while matching, because listing
                                                        // requires saved reports; the key is the caller's ID
                                                        // as passed, dashes included.
                                                        fedIDList[fedIDtoMatch] = currentGUIDFolder;
                                                    }
                                                    else
                                                    {
                                                        // For US entries a later folder with the same ID
                                                        // overwrites an earlier one.
                                                        fedIDList[fedID] = currentGUIDFolder;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    tr.Close();
                                }
                            }

                            // Stops at the first matching folder, so at most one folder is matched
                            // per call.
                            if (match)
                                break;
                        }
                    }
                }
            }
            catch
            {

            }
            // Any I/O or read error inside the scan is swallowed, and the entries gathered so far
            // are returned.
            return fedIDList;
        }

        /// <summary>
        /// Returns the Drafts or Histories folders that hold at least one non-.aef file. If the
        /// GUID folder has a direct Drafts child, its direct children are checked. Otherwise the
        /// check goes one level deeper, e.g. GUID\X\Drafts.
        /// </summary>
        private static List<string> SavedReportsExistFolders(string guidFolder)
        {
            List<string> folders = new List<string>();
           
            folders.AddRange(Directory.GetDirectories(guidFolder));

            List<string> subfolders = new List<string>();
            // A path ends with "\Drafts" when the last occurrence starts exactly seven characters
            // from its end.
            var draftFolders = folders.Where(s => s.LastIndexOf("\\Drafts") == s.Length - "\\Drafts".Length);
            if (draftFolders == null || draftFolders.Count() == 0)
            {
                foreach (string folder in folders)
                {
                    subfolders.AddRange(Directory.GetDirectories(folder));
                }
            }
            else
            {
                subfolders = folders;
            }

            List<string> processedfolders = new List<string>();
            processedfolders.AddRange(subfolders.Where(s => s.LastIndexOf("\\Drafts") == s.Length - "\\Drafts".Length));
            processedfolders.AddRange(subfolders.Where(s => s.LastIndexOf("\\Histories") == s.Length - "\\Histories".Length));

            List<string> folderWithData = new List<string>();
            foreach (string folderWithFiles in processedfolders)
            {
                var fileList = Directory.GetFiles(folderWithFiles);
                var postRemovalList = RemoveAEFFromFileList(fileList);
                
                if (postRemovalList.Count >= 1)
                    folderWithData.Add(folderWithFiles);
            }

            return folderWithData;
        }

        /// <summary>
        /// The comparison ignores case, so ".AEF" files are dropped too.
        /// </summary>
        static ArrayList RemoveAEFFromFileList(string[] fileList)
        {
            ArrayList returnList = new ArrayList();

            foreach (string file in fileList)
            {
                FileInfo fi = new FileInfo(file);
                string ext = fi.Extension;
                if (String.Compare(ext, _outputFileExtension, true) != 0)
                {
                    returnList.Add(file);
                }
            }
            return returnList;
        }

        /// <summary>
        /// Strips dashes, cuts each value to its first nine digits and compares without case;
        /// "12-3456789" and "1234567890" match.
        /// </summary>
        private static bool FedIDsMatch(string fedID1, string fedID2)
        {
            string id1 = Setup.TruncateToNineDigits(fedID1.Replace("-", ""));
            string id2 = Setup.TruncateToNineDigits(fedID2.Replace("-", ""));
            return String.Compare(id1, id2, true) == 0;
        }

        /// <summary>
        /// Any failure getting the company data folder becomes BratalinErrorException, and the
        /// original error is dropped.
        /// </summary>
        public static string DataFolderPath
        {
            get
            {
                string dataFolder = "";
                try
                {
                    dataFolder = ELNETIASessionFactory.GetELNETIASession().CompanyDataFolder;
                }


                catch
                {
                    throw new BratalinErrorException(Properties.Resources.ErrorCompanyDataFolder);
                }
                return dataFolder;
            }
        }

        /// <summary>
        /// Copies characters, dashes included, until nine digits have been copied. For example
        /// "12-3456789012" gives "12-3456789". With fewer than nine digits the whole string comes
        /// back.
        /// </summary>
        public static string TruncateToNineDigits(string ein)
        {
            string einToUse = "";
            int numCount = 0;
            for (int i = 0; i < ein.Length; i++)
            {
                einToUse += ein[i].ToString();
                if (ein[i] >= '0' && ein[i] <= '9')
                    numCount++;

                if (numCount >= 9)
                    break;
            }
            return einToUse;
        }

        /// <summary>
        /// For example "12-34 5a" gives "12-345", or "12-345a" when foreign is true; only ASCII
        /// letters count.
        /// </summary>
        public static string RemoveBadChars(string ein, bool foreign)
        {
            string einToUse = "";
            string temp = ein;
            for (int i = 0; i < temp.Length; i++)
            {
                char ch = temp[i];
                bool add = false;
                // Only allow digits, dashes and, for foreign entities, letters.
                if ((ch >= '0' && ch <= '9') || ch == '-')
                    add = true;
                else if (foreign && ((ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z')))
                    add = true;

                if (add)
                    einToUse += ch.ToString();
            }
            return einToUse;
        }

        // When the input string contains single quotes, before inserting into
        // the SQL database, the string needs to be parsed.  Each single quote
        // is doubled; quotes that are already doubled are left as they are.
        public static string MakeStringSafeForSQL(string inputString)
        {
            string stringToReturn = string.Empty;
            int index = inputString.IndexOf('\'');
            while (index >= 0)
            {
                if ((index + 1 < inputString.Length) && (inputString.Substring(index + 1, 1) == "'"))
                {
                    stringToReturn += inputString.Substring(0, index + 2);
                    inputString = inputString.Substring(index + 2);
                }
                else
                {
                    stringToReturn += inputString.Substring(0, index + 1) + "'";
                    inputString = inputString.Substring(index + 1);
                }
                index = inputString.IndexOf('\'');
            }
            stringToReturn += inputString;
            return stringToReturn;
        }

        /// <summary>
        /// Expects "Last;First Middle;Suffix". Every output is empty for null or empty input.
        /// </summary>
        public static void ParseFullNameIntoParts(string fullName, out string firstName, out string middleName, out string lastName, out string suffix)
        {
            firstName = middleName = lastName = suffix = string.Empty;

            if (!string.IsNullOrEmpty(fullName))
            {
                Regex r = new Regex("(;)"); // Split on semi-colon
                // The capture group puts each separator in the result, so pieces fall at even
                // indexes. "Smith;John A;Jr" gives ["Smith", ";", "John A", ";", "Jr"], and a
                // count of 3 keeps any further semicolons inside the suffix.
                string[] parts = r.Split(fullName, 3);
                if (parts.Length >= 1)
                {
                    lastName = parts[0].Trim();
                }

                if (parts.Length > 2)
                {
                    firstName = parts[2].Trim();
                    string[] firstNameAndMiddleInitial = firstName.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

                    // A middle name is split off only when exactly two words remain; "John" or
                    // "John A B" stays whole in firstName.
                    if (firstNameAndMiddleInitial.Length == 2)
                    {
                        firstName = firstNameAndMiddleInitial[0];
                        middleName = firstNameAndMiddleInitial[1];
                    }
                }

                if (parts.Length > 4)
                {
                    suffix = parts[4].Trim();
                }
            }
        }

        /// <summary>
        /// With a semicolon, "Smith;John" gives first "John" and last " Smith", keeping the leading
        /// space left after removing the first name. Without one, "John Q Public" gives first
        /// "John" and last "Q Public". Repeated spaces give empty words and so extra spaces in
        /// last.
        /// </summary>
        public static void ParseFirstAndLastNames(string nameToParse, out string first, out string last)
        {
            first = last = string.Empty;

            if (nameToParse.Contains(';'))//if we are passed Last;First Middle, parse it.
            {
                first = XeEditName(nameToParse, XeEditNameOption.XE_FIRST_NAME);
                string switchedName = XeEditName(nameToParse, XeEditNameOption.XE_SWITCH_NAMES);
                switchedName = switchedName.Remove(0, first.Length);
                last = switchedName;
            }
            else
            {
                string[] names = nameToParse.Split(new char[] { ' ' });
                if (names.Count() > 0)
                {
                    first = names[0];
                }

                for (int i = 1; i < names.Count(); i++)
                {
                    if (i > 1)
                        last = last + " ";

                    last = last + names[i];
                }
            }
        }

        public enum XeEditNameOption
        {
            XE_FIRST_NAME,
            XE_LAST_NAME,
            XE_SWITCH_NAMES,
            XE_COMMAS
        }

        /// <summary>
        /// Works on "Last;First[;Rest]". It returns the last name, the first name, the name
        /// switched to "First Last Rest", or the name with semicolons turned into commas.
        /// </summary>
        public static string XeEditName(string name, XeEditNameOption xn_option)
        {
            int name_len;      // length of original name to edit
            int semicolon_pos; // first semicolon position in name
            int semicolon_len; // length of name through 2nd semicolon, if any
            int middle_st_pos; // position of middle name start (after last ';')

            name = name.Trim();

            name_len = name.Length;

            // Find first semicolon in 'name'

            semicolon_pos = name.IndexOf(';');

            // With no semicolon, or only a trailing one, the first and last name options return
            // empty. The other options return the trimmed name unchanged, e.g. "Smith;" stays
            // "Smith;".
            if (semicolon_pos == -1 || semicolon_pos == name_len - 1)
            {
                if (xn_option == XeEditNameOption.XE_FIRST_NAME || xn_option == XeEditNameOption.XE_LAST_NAME)
                    name = string.Empty;
            }
            else
            {
                if (xn_option == XeEditNameOption.XE_LAST_NAME)
                {
                    name = name.Substring(0, semicolon_pos);
                }
                else if (xn_option == XeEditNameOption.XE_COMMAS)
                {
                    name = name.Replace(';', ',');
                }
                else
                {

                    // Set semicolon_len to length of name through 2nd semicolon
                    // and middle_st_pos to length of name through last semicolon

                    middle_st_pos = semicolon_pos + name.Substring(semicolon_pos + 1).IndexOf(';') + 1;

                    // middle_st_pos ends at the second semicolon if there is one, otherwise at the
                    // end. "Smith;John;Jr" gives 10, and "Smith;John" gives the length 10.
                    if (middle_st_pos == semicolon_pos) // no more semicolons
                        middle_st_pos = name.Length;

                    semicolon_len = middle_st_pos;

                    if (xn_option == XeEditNameOption.XE_FIRST_NAME)
                    {
                        name = name.Substring(0, semicolon_len);
                        name = name.Remove(0, semicolon_pos + 1);
                        name = name.Trim();

                        // Truncate at trailing space and month pos
		                int month_pos = name.IndexOf('.') - 2;
		                // Example: "John A." has its period at 6, so month_pos starts at 4. The
		                // space there steps it back to 3, and the name becomes "John". A period
		                // before index 3 leaves the name alone.
		                if (month_pos > 0) {
                          while (month_pos > 0 && name[month_pos] == ' ')
			                 month_pos--;
			              name = name.Substring(0, month_pos + 1);
		                }

                    }
                    else // switch name order
                    {
                        string xe_first;
                        string xe_last;
                        xe_first = name;
                        xe_last = name;

                        xe_first = xe_first.Substring(0, semicolon_len);
                        xe_first = xe_first.Remove(0, semicolon_pos + 1);
                        xe_first = xe_first.Trim();
                        xe_first = xe_first + " ";  // Add space to xe_first
                        int delta_len = xe_first.Length;

                        xe_first = xe_first + xe_last;

                        // Keeps the first name plus its added space plus the last name.
                        // "Smith;John" becomes "John Smith;John" and is then cut to "John Smith".
                        xe_first = xe_first.Substring(0, (delta_len + semicolon_pos));

                        // Any text after the second semicolon is appended, so "Smith;John;Jr"
                        // becomes "John Smith Jr".
                        if (semicolon_len < xe_last.Length)
                        {
                            xe_last = xe_last.Remove(0, semicolon_len + 1);
                            xe_last = xe_last.Trim();

                            if (xe_last.Length > 0)
                            {
                                xe_first = xe_first + " " + xe_last;
                            }
                        }
                        name = xe_first;
                    }
                }

                return name;
            }
            return name;
        }

        /// <summary>
        /// Passed as /v on every viewer call; ProgramLauncher rejects it when empty.
        /// </summary>
        public static string VENDOR_CODE = "YOUR_VENDOR_CODE";
        /// <summary>
        /// Caption for message boxes and the form title; forms read it when constructed.
        /// </summary>
        public static string TaskTitle = "";

        public static void SetVendorCode(string inputString)
        {
            VENDOR_CODE = inputString;
        }
    }
}
