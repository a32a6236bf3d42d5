/*
 * Builds a Canadian EFT credit file out of fixed-width records: an A header, C detail records that
 * each hold up to six payment segments, and a Z footer with totals. CanadianEFT is the COM-visible
 * entry point. A caller sets settings with SetEFTSettings, calls InitForWritingFile, opens the
 * output with OpenEFTFile(name, false), then calls WriteHeader, WriteDetailRecord once per
 * payment, WriteFooter and CloseEFTFile. Assembler builds the header and footer text by joining
 * map values in the order of a record definition, while detail records are joined by hand from
 * DepositData segments. EFTFile owns the StreamWriter, and file creation number checks, locking
 * and updates go through _fcnm.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;

using System.IO;

using VelreLor.Accounting.Sales;
using Sage.Data.ELNETIA;

namespace Sage.Business.ELNETIA.ElectronicFundsTransfer
{
    /// <summary>
    /// One instance holds the whole write session: counters, totals, the open EFTFile and the
    /// pending deposit record. It therefore writes one file at a time, and WriteHeader resets the
    /// per-file counters.
    /// </summary>
    [Guid("1A5496B5-D4FD-4B9B-A41B-CCD59FE8648B")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CanadianEFT")]
    public class CanadianEFT : ICanadianEFT, IDisposable
    {
        #region '  ICanadianEFT methods '

        /// <summary>
        /// Gets or sets the electronic file path text
        /// </summary>
        public string ElectronicFilePathText { get; set; }

        /// <summary>
        /// Gets or sets the settings location text
        /// </summary>
        public string SettingsLocationText { get; set; }

        /// <summary>
        /// The value is only forwarded to _fcnm; the settings checks and the records read the
        /// destination data centre from the settings object through LoadEFTSettings instead.
        /// </summary>
        public void SetDestinationDataCentre(string destDataCentre)
        {
            _fcnm.DestinationDataCentre = destDataCentre;
        }

        /// <summary>
        /// Both values come from _fcnm; the original value is the baseline that the
        /// ValidateFileCreationNumberOriginalValueSame overloads compare against to notice a change
        /// made by another process.
        /// </summary>
        public void GetFileCreationNumberOriginalAndPrefill(out double originalValue, out double prefillValue)
        {
            _fcnm.GetFileCreationNumberOriginalAndPrefill(out originalValue, out prefillValue);
        }

        /// <summary>
        /// Accepts a funds-available date from 30 days before to 14 days after the creation date,
        /// with both bounds inclusive. For creation day D, D+14 and D-30 pass, D+15 fails the first
        /// test and D-31 fails the second. Full DateTime values are compared, so any time-of-day
        /// part counts.
        /// </summary>
        public bool ValidateDates(DateTime dateFundsAvailable, DateTime fileCreationDate, out string errorMessage)
        {
            errorMessage = "";
            if (dateFundsAvailable > fileCreationDate.AddDays(14))
            {
                errorMessage = "The date funds available must be no later than fourteen days after the file creation date.";
                return false;
            }
            if (dateFundsAvailable < fileCreationDate.AddDays(-30))
            {
                errorMessage = "The date funds available cannot be more than thirty days prior to the file creation date.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// The path is tested by really creating the file through OpenEFTFile with closeFile true
        /// and then deleting it, so a file already at that path is truncated and removed by the
        /// test.
        /// </summary>
        public bool ValidatePath(string filePath, out string errorMessage)
        {
            errorMessage = "";
            if (!OpenEFTFile(filePath, true))
            {
                errorMessage = "The path or file name for the " + ElectronicFilePathText + " file is not valid.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// The message ends in a yes/no question, so a false result is meant to be shown to the
        /// user, who may still continue with the number.
        /// </summary>
        public bool ValidateFileCreationNumberIncrementByOne(int fileCreationNumber, out string errorMessage)
        {
            errorMessage = String.Empty;
            
            if (!_fcnm.IsIncrementByOne(fileCreationNumber))
            {
                errorMessage = "The file creation number may be rejected by your bank. The number must increment by one from the last file submitted to the bank." +
                         CrtLnf + CrtLnf +
                         "Do you want to continue creating the EFT file with this file creation number?";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares against whatever original value _fcnm holds at this moment.
        /// </summary>
        public bool ValidateFileCreationNumberOriginalValueSame(out string errorMessage)
        {
            errorMessage = String.Empty;

            if (!_fcnm.IsOriginalValueSame())
            {
                errorMessage = "The last file creation number in the database has been changed by another process.  The currently selected file creation number may be incorrect.  You can cancel and restart the tasks so that the file creation number is re-prefilled." +
                         CrtLnf + CrtLnf +
                         "Do you want to continue creating the EFT file with this file creation number?";
                return false;
            }
            return true;
        }

        /// <summary>
        /// The given original value is stored into _fcnm before the comparison, so the manager
        /// keeps it after this call whatever the result.
        /// </summary>
        public bool ValidateFileCreationNumberOriginalValueSame(double originalValue, out string errorMessage)
        {
            errorMessage = String.Empty;
            _fcnm.OriginalFileCreationNumber = originalValue;
            if (!_fcnm.IsOriginalValueSame(originalValue))
            {
                errorMessage = "The last file creation number in the database has been changed by another process.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Settings are reloaded and every company rule is checked. On failure both the long text
        /// returned here and the short label stay readable through the getters until the next
        /// check.
        /// </summary>
        public bool ValidateCompanyEFTSettings(out string errorMessage)
        {
            errorMessage = String.Empty;
            if (!IsValidCompanyEFTSettings())
            {
                errorMessage = _longErrorMessage;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses _fcnm.TestLock, while LockFileCreationNumber uses _fcnm.Lock; both give the same
        /// locked message on failure.
        /// </summary>
        public bool TestLockFileCreationNumber(out string errorMessage)
        {
            errorMessage = string.Empty;
            if (!_fcnm.TestLock())
            {
                errorMessage = "The last file creation number is locked.  Please try again later.";
                return false;
            }
            return true;
        }

        public bool LockFileCreationNumber(out string errorMessage)
        {
            errorMessage = string.Empty;
            if (!_fcnm.Lock())
            {
                errorMessage = "The last file creation number is locked.  Please try again later.";
                return false;
            }
            return true;
        }

        public bool UnlockFileCreationNumber(out string errorMessage)
        {
            errorMessage = string.Empty;
            if (!_fcnm.Unlock())
            {
                errorMessage = "The last file creation number cannot be unlocked.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stores the number through _fcnm.Update. A failure yields only a generic message, with no
        /// detail from the manager.
        /// </summary>
        public bool UpdateFileCreationNumber(double fileCreationNumber, out string errorMessage)
        {
            errorMessage = string.Empty;
            if (!_fcnm.Update(fileCreationNumber))
            {
                errorMessage = "The last file creation number cannot be updated.";
                return false;
            }
           return true;
        }

        /// <summary>
        /// Must run before OpenEFTFile(name, false), which formats _FileCreationDate, and before
        /// WriteHeader, whose header and footer carry _FileCreationNumber. The file state goes back
        /// to NoFile here.
        /// </summary>
        public void InitForWritingFile(int fileCreationNumber, DateTime fundsAvailableDate, DateTime fileCreationDate)
        {
            _FileCreationDate = fileCreationDate;
            // Builds "0", then the last two digits of the year, then the day of the year padded to
            // three digits. A year ending in 24 and day 32 give "024032", six characters, the same
            // width as the blank DateFundsAvailable field.
            _DateFundsAvailable = "0" + fundsAvailableDate.Year.ToString().Substring(2) + fundsAvailableDate.DayOfYear.ToString("00#");
            _FileCreationNumber = fileCreationNumber;
            _eftFileState = EFTFileState.NoFile;
        }

        /// <summary>
        /// Must come before any settings check or OpenEFTFile, because LoadEFTSettings reads
        /// _eftSettings. Load runs here and again on every settings validation, so later edits to
        /// the settings are picked up.
        /// </summary>
        public void SetEFTSettings(ICanadianEFTSettings eftSettings)
        {
            _eftSettings = eftSettings;
            _eftSettings.Load();
        }

        /// <summary>
        /// With closeFile true, a throwaway EFTFile is created, closed and deleted, and only
        /// success is reported; _eftFile is left alone and any exception, such as one thrown by
        /// StreamWriter on a bad path, counts as failure. With false, company settings are
        /// validated and the real output is created in _eftFile.
        /// </summary>
        public bool OpenEFTFile(string fileName, bool closeFile)
        {
            bool success = false;

            // Relative names are rooted in the company data folder. fileName is rewritten in
            // place, so both branches below use the resolved path.
            if (!ValidatePath(ref fileName))
            {
                return success;
            }

            // A failed open leaves the state at NoFile, so CloseEFTFile and DeleteEFTFile then do
            // nothing.
            _eftFileState = EFTFileState.NoFile; //--Reset the state just to be safe--

            if (closeFile)
            {
                EFTFile eftFile;
                try
                {
                    eftFile = new EFTFile(fileName);
                    if (eftFile.CreateFile())
                    {
                        success = true;
                        eftFile.CloseEFTFile();
                        eftFile.DeleteEFTFile();
                    }
                }
                catch { }
            }
            else
            {
                success = _CreateEFTFile(fileName);

                if (success)
                {
                    _eftFileState = EFTFileState.CreatedAndOpen;
                }
            }
            return success;
        }

        /// <summary>
        /// Needs OpenEFTFile(name, false) first, which sets _eftFile and _strFileCreationDate. It
        /// restarts the record count and totals and creates the Assembler that WriteFooter reuses.
        /// It always returns true.
        /// </summary>
        public bool WriteHeader()
        {
            _logicalRecordCount = 1;

            //Reset the totals
            _totalValueofCreditTransactions = 0;
            _totalNumberCreditTransactions = 0;

            _assembler = new Assembler();

            var map = CreateFileHeader(_strFileCreationDate);

            var recordFile = _assembler.GenerateRecordFile(Assembler.eRecordType.FileHeader, map);

            _eftFile.WriteEFTRecord(recordFile, _HardReturn);

            // After the header the count is 2, the sequence number the first C record will carry.
            _logicalRecordCount++;

            return true;
        }

        /// <summary>
        /// The arguments are copied into the fields that _ValidateRecipientInfo and
        /// CreateEFTEntryDetail read. A false result leaves _shortErrorMessage naming the first
        /// missing item and adds nothing to the file.
        /// </summary>
        public bool WriteDetailRecord(string recipientID, string recipientName, double depositAmount, uint institutionID,
                                        uint branchRoutingNumber, string bankAccountNumber, UInt16 transactionType)
        {
            _recipientID = recipientID;
            _recipientName = recipientName;
            // The amount becomes decimal here, so formatting and the running total use decimal
            // arithmetic from this point on.
            _depositAmount = (decimal)depositAmount;
            _institutionID = institutionID;
            _branchRoutingNumber = branchRoutingNumber;
            _bankAccountNumber = bankAccountNumber;
            _transactionType = transactionType;

            if (!_ValidateRecipientInfo())
            {
                return false;
            }

            return CreateEFTEntryDetail();
        }

        /// <summary>
        /// A partly filled C record is flushed first, padded with blank segments up to six so every
        /// C record has six segments. For example, eight payments write one full record early and
        /// leave two pending, which get four blanks here.
        /// </summary>
        public bool WriteFooter()
        {
            if (_depositData != null)
            {
                for (int i = _depositData.DepositDataSegments.Count; i < 6; i++)
                {
                    AddBlankSegment(ref _depositData);
                }

                _WriteDetailRecord(_depositData);
                // After this increment the count is the footer's own sequence number. A header at
                // 1 and a single C record at 2 give a footer count of 000000003.
                _logicalRecordCount++;
                _depositSegments.Clear();
                _depositData = null;
            }

            var fileFooterMap = CreateFileFooter();
            var recordFile = _assembler.GenerateRecordFile(Assembler.eRecordType.FileFooter, fileFooterMap);
            _eftFile.WriteEFTRecord(recordFile, _HardReturn);

            return true;
        }

        /// <summary>
        /// The long text is the multi-line guidance set by IsValidCompanyEFTSettings.
        /// </summary>
        public string GetLongErrorMessage()
        {
            return _longErrorMessage;
        }

        /// <summary>
        /// The short label is set by IsValidCompanyEFTSettings and by _ValidateRecipientInfo.
        /// </summary>
        public string GetShortErrorMessage()
        {
            return _shortErrorMessage;
        }

        /// <summary>
        /// Acts only in CreatedAndOpen, so a second call, or a call when no file is open, does
        /// nothing.
        /// </summary>
        public void CloseEFTFile()
        {
            if (_eftFileState == EFTFileState.CreatedAndOpen)
            {
                _eftFile.CloseEFTFile();
                _eftFileState = EFTFileState.CreatedAndClosed;
            }
        }

        /// <summary>
        /// With no created file the result is true and the disk is not touched. If the delete
        /// fails, the state stays CreatedAndClosed.
        /// </summary>
        public bool DeleteEFTFile()
        {
            var success = true;

            CloseEFTFile();

            if (_eftFileState == EFTFileState.CreatedAndClosed)
            {
                success = _eftFile.DeleteEFTFile();
                if (success)
                {
                    _eftFileState = EFTFileState.NoFile;
                }
            }
            return success;
        }

        /// <summary>
        /// Counts only the payments added since the last WriteHeader.
        /// </summary>
        public double GetTotalNumberOfPayments()
        {
            return _totalNumberCreditTransactions;
        }

        public double GetTotalValueOfPayments()
        {
            // Converts the decimal total to cents: a total of 1234.56 returns 123456.
            return (double)_totalValueofCreditTransactions * 100.0;
        }
        #endregion '  ICanadianEFT methods '

        #region '  Private methods '

        /// <summary>
        /// A changed original value is flagged as a soft warning that the caller may override,
        /// while a failed TestLock is a hard error. The checks stop at the first failure.
        /// </summary>
        private bool _ValidateFileCreationNumber(int fileCreationNumber, out string errorMessage, out bool isSoftWarning)
        {
            isSoftWarning = false;
            errorMessage = "";

            if (!_fcnm.IsOriginalValueSame())
            {
                errorMessage = "File creation number has changed.";
                isSoftWarning = true;
                return false;
            }

            if (!_fcnm.TestLock())
            {
                errorMessage = "Problem locking file creation number.";
                isSoftWarning = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fields are checked in a fixed order and the first problem stops the check. A transaction
        /// type of 0 means the company default, which CreateEFTEntryDetail fills in; 1 to 99 are
        /// rejected and 100 and above pass.
        /// </summary>
        private bool _ValidateRecipientInfo()
        {
            if (_recipientID == String.Empty)
            {
                _shortErrorMessage = "Missing recipient ID";
                return false;
            }

            if (_recipientName == String.Empty)
            {
                _shortErrorMessage = "Missing recipient name";
                return false;
            }

            if (_institutionID == 0)
            {
                _shortErrorMessage = "Missing institution ID number";
                return false;
            }

            if (_branchRoutingNumber == 0)
            {
                _shortErrorMessage = "Missing branch routing number";
                return false;
            }

            if (String.IsNullOrEmpty(_bankAccountNumber))
            {
                _shortErrorMessage = "Missing bank account number";
                return false;
            }

            if (_transactionType > 0 && _transactionType < 100)
            {
                _shortErrorMessage = "Invalid transaction type";
                return false;
            }

            //if we got this far we are okay...
            _longErrorMessage = _shortErrorMessage;
            return true;
        }

        /// <summary>
        /// Only names that PathUtils.IsPath does not accept as a path are rewritten: a leading
        /// separator is added and the name is joined to the session's company data folder. The
        /// method returns true in every case, so a bad path only shows up when the file is created.
        /// </summary>
        private bool ValidatePath(ref string fileName)
        {
            if (!Sage.IO.PathUtils.IsPath(fileName))
            {
                if (!Sage.IO.PathUtils.HasLeadingSeparator(fileName))
                {
                    Sage.IO.PathUtils.AddLeadingSeparator(ref fileName);
                }
                fileName = Sage.IO.PathUtils.Combine(ELNETIASessionFactory.GetELNETIASession().CompanyDataFolder, fileName);
            }
            return true;
        }

        /// <summary>
        /// Settings are validated first, so an invalid configuration never creates a file.
        /// </summary>
        private bool _CreateEFTFile(string fileName)
        {
            if (!IsValidCompanyEFTSettings())
            {
                return false;
            }

            //Format the file creation date as a string as the format is used in a number of private methods
            _strFileCreationDate = "0" + _FileCreationDate.Year.ToString().Substring(2) + _FileCreationDate.DayOfYear.ToString("00#");

            if (fileName.Length == 0)
            {
                return false;
            }
            try
            {
                // A StreamWriter that fails on a bad path throws, and the catch turns that into
                // false.
                _eftFile = new EFTFile(fileName);
                if (_eftFile != null && _eftFile.CreateFile())
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies the settings into formatted string fields. Zero IDs and routing numbers become
        /// empty strings, which the validation treats as "not set" by testing their length. For
        /// example, institution 3 becomes "003" and routing number 42 becomes "00042".
        /// </summary>
        private void LoadEFTSettings()
        {
            _eftSettings.Load();

            _CompanyName = _eftSettings.CompanyName;
            _OriginatorsID = _eftSettings.OriginatorsID;
            // "0000#" pads to at least five digits: 123 becomes "00123". A value longer than five
            // digits keeps every digit and then fails the five-digit check.
            _DestinationDataCenter = _eftSettings.DestinationDataCentre.ToString("0000#");
            _InstitutionalIDForReturns = _eftSettings.ReturnsInstitutionID == 0 ? "" : _eftSettings.ReturnsInstitutionID.ToString("00#");
            _RoutingNumberForReturns = _eftSettings.ReturnsBranchRoutingNumber == 0 ? "" : _eftSettings.ReturnsBranchRoutingNumber.ToString("0000#");
            _AccountNumberForReturns = _eftSettings.ReturnsAccountNumber;
            if (_AccountNumberForReturns.Length > 0)
            {
                // The returns account number is fitted to the 12-character field width used by the
                // detail segment; an empty one is left empty so the validation sees it as not set.
                _AccountNumberForReturns = EFTString.Str_Pad_Wrd(_AccountNumberForReturns, 12, true);
            }
            _SettlementInstitutionID = _eftSettings.SettlementInstitutionID == 0 ? "" : _eftSettings.SettlementInstitutionID.ToString("00#");
            _SettlementRoutingNumber = _eftSettings.SettlementBranchRoutingNumber == 0 ? "" : _eftSettings.SettlementBranchRoutingNumber.ToString("0000#");
            _SettlementAccountIndicator = _eftSettings.SettlementAccountNumber;
            _RequireItemTraceNumber = _eftSettings.IncludeItemTrace;
            _HardReturn = _eftSettings.IncludeOptionalHardReturn;
        }

        /// <summary>
        /// Both messages are cleared and the settings reloaded, then the first broken rule fills
        /// both messages and returns false. The rules run in this order: originator ID, destination
        /// data centre format, a non-zero destination data centre, completeness of the returns
        /// trio, completeness of the settlement trio, then the digit lengths within each trio.
        /// </summary>
        private bool IsValidCompanyEFTSettings()
        {
            _shortErrorMessage = string.Empty;
            _longErrorMessage = string.Empty;

            // SettingsLocationText is woven into every long message to tell the user where the
            // value can be corrected.
            String sLocation = SettingsLocationText;

            LoadEFTSettings();

            // Only the trimmed length is tested here; the characters are not checked to be digits.
            if (_OriginatorsID.Trim().Length != 10)
            {
                _longErrorMessage = "The Originator ID number must be 10 digits long." +
                         CrtLnf + CrtLnf +
                         "Enter or correct the Originator ID number in the " + sLocation + ".";
                _shortErrorMessage = "Invalid EFT Originator ID";
                return false;
            }

            if (_DestinationDataCenter.Trim().Length != 5 || EFTString.Str_Not_Ins(0, _DestinationDataCenter, "0123456789"))
            {
                _longErrorMessage = "The Destination Data Centre must be five digits." +
                         CrtLnf + CrtLnf +
                         "Enter or correct the Destination Data Centre in the " + sLocation + ".";
                _shortErrorMessage = "Invalid Dest Data Centre";
                return false;
            }

            // Needed because a zero data centre formats as "00000", which passes the length and
            // digit test above.
            if (Convert.ToInt32(_DestinationDataCenter) == 0)
            {
                _longErrorMessage = "The Destination Data Centre is missing." +
                                          CrtLnf + CrtLnf +
                        "Enter or correct the Destination Data Centre in the " + sLocation + ".";
                _shortErrorMessage = "Invalid Dest Data Centre";
                return false;
            }

            string sRoutName = "Branch Routing number for Returns";
            string sInstName = "Institution ID number for Returns";
            string sAcctName = "Account number for Returns";
            string sSettlementRoutName = "Branch Routing number for Settlement Account";
            string sSettlementInstName = "Institution ID number for Settlement Account";
            string sSettlementAcctName = "Account number for Settlement Account";
            // These flags make each trio all-or-nothing. For example, a returns institution of
            // "003" with an empty routing number sets bMissing, while three empty returns fields
            // pass.
            bool bMissing = false;
            bool bSettlementMissing = false;

            //--Validate the return settings--
            if (_InstitutionalIDForReturns.Length > 0)
            {
                if (_RoutingNumberForReturns.Length == 0 || _AccountNumberForReturns.Length == 0)
                {
                    bMissing = true;
                }
            }

            if (_RoutingNumberForReturns.Length > 0)
            {
                if (_InstitutionalIDForReturns.Length == 0 || _AccountNumberForReturns.Length == 0)
                {
                    bMissing = true;
                }
            }

            if ((_AccountNumberForReturns.Length > 0))
            {
                if (_InstitutionalIDForReturns.Length == 0 || _RoutingNumberForReturns.Length == 0)
                {
                    bMissing = true;
                }
            }

            if (bMissing)
            {
                _longErrorMessage = "If " + sInstName + ", " + sRoutName + " or " + sAcctName +
                    " has an entry, then all must be entered." +
                                     CrtLnf + CrtLnf +
                                    "Enter the missing data in the " + sLocation + ".";
                _shortErrorMessage = "All returns need value";
                return false;
            }

            //--Validate the settlement account settings (optional)--
            if (_SettlementInstitutionID.Length > 0)
            {
                // The settlement account indicator is an int in which 0 means not set, unlike the
                // string fields in the same trio.
                if (_SettlementRoutingNumber.Length == 0 || _SettlementAccountIndicator == 0)
                {
                    bSettlementMissing = true;
                }
            }

            if (_SettlementRoutingNumber.Length > 0)
            {
                if (_SettlementInstitutionID.Length == 0 || _SettlementAccountIndicator == 0)
                {
                    bSettlementMissing = true;
                }
            }

            if (_SettlementAccountIndicator > 0)
            {
                if (_SettlementInstitutionID.Length == 0 || _SettlementRoutingNumber.Length == 0)
                {
                    bSettlementMissing = true;
                }
            }

            if (bSettlementMissing)
            {
                _longErrorMessage = "If " + sSettlementInstName + ", " + sSettlementRoutName + " or " + sSettlementAcctName +
                    " has an entry, then all must be entered." +
                                     CrtLnf + CrtLnf +
                                    "Enter the missing data in the " + sLocation + ".";
                _shortErrorMessage = "All settlement need value";
                return false;
            }

            //--Return settings exist, now validate them--
            if (_InstitutionalIDForReturns.Length > 0)
            {
                // Once the trios are complete, the lengths are enforced. Padding only adds zeros,
                // so an institution of 1234 becomes "1234" and is rejected here.
                if (_InstitutionalIDForReturns.Length != 3 || EFTString.Str_Not_Ins(0, _InstitutionalIDForReturns, "0123456789"))
                {
                    _longErrorMessage = "The " + sInstName + " must be three digits." +
                                     CrtLnf + CrtLnf +
                                    "Enter or correct the " + sInstName + " in the " + sLocation + ".";
                    _shortErrorMessage = "Returns Institution ID";
                    return false;
                }
            }

            if (_RoutingNumberForReturns.Length > 0)
            {
                if (_RoutingNumberForReturns.Length != 5 || EFTString.Str_Not_Ins(0, _RoutingNumberForReturns, "0123456789"))
                {
                    _longErrorMessage = "The " + sRoutName + " must be five digits." +
                                     CrtLnf + CrtLnf +
                                    "Enter or correct the " + sRoutName + " in the " + sLocation + ".";
                    _shortErrorMessage = "Returns Routing Number";
                    return false;
                }
            }

            //--Now validate the settlement account settings--
            if (_SettlementInstitutionID.Length > 0)
            {
                if (_SettlementInstitutionID.Length != 3 || EFTString.Str_Not_Ins(0, _InstitutionalIDForReturns, "0123456789"))
                {
                    _longErrorMessage = "The " + sSettlementInstName + " must be three digits." +
                                     CrtLnf + CrtLnf +
                                    "Enter or correct the " + sSettlementInstName + " in the " + sLocation + ".";
                    _shortErrorMessage = "Settlement Institution ID";
                    return false;
                }
            }

            if (_SettlementRoutingNumber.Length > 0)
            {
                if (_SettlementRoutingNumber.Length != 5 || EFTString.Str_Not_Ins(0, _SettlementRoutingNumber, "0123456789"))
                {
                    _longErrorMessage = "The " + sSettlementRoutName + " must be five digits." +
                                     CrtLnf + CrtLnf +
                                    "Enter or correct the " + sSettlementRoutName + " in the " + sLocation + ".";
                    _shortErrorMessage = "Settlement Routing Number";
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the A record. Its count is fixed at 1 because the header is always the first
        /// record.
        /// </summary>
        private FileHeaderMap CreateFileHeader(string creationDate)
        {
            var map = new FileHeaderMap();
            map.SetData(eFileHeader.LogicalRecordTypeID, "A");
            map.SetData(eFileHeader.LogicalRecordCount, "000000001");
            map.SetData(eFileHeader.OriginatorsID, _OriginatorsID);
            // "000#" gives at least four digits, so file creation number 7 becomes "0007".
            map.SetData(eFileHeader.FileCreationNumber, _FileCreationNumber.ToString("000#"));
            map.SetData(eFileHeader.CreationDate, creationDate);
            map.SetData(eFileHeader.DestinationDataCentre, _DestinationDataCenter);
            map.SetData(eFileHeader.ReservedCustomer, new string(' ', 20));
            map.SetData(eFileHeader.CurrencyCodeIdentifier, "CAD");
            // Both filler branches are 1406 characters: 1190 + 4 + 2 + 9 + 201, where 9 is "0"
            // plus a 3-digit institution plus a 5-digit routing number. The header width therefore
            // does not depend on whether a settlement account is used.
            if (_SettlementAccountIndicator > 0)//If settlement account is being used...
            {
                //Change the filler of File Header so it includes a MACH11 file header and a 1465 Return Summary Record
                //--------------------------------------------------------------
                //--Pos. 1405-2595      Filler, space of MACH11 File Header
                //--------------------------------------------------------------
                string sFiller = new string(' ', 1190);
                sFiller += "0001"; //Number of Transactions
                sFiller += "01";   //Originator summary type
                sFiller += "0" + _SettlementInstitutionID + _SettlementRoutingNumber;
                //--------------------------------------------------------------
                sFiller += new string(' ', 201);
                map.SetData(eFileHeader.Filler, sFiller);
            }
            else
            {
                map.SetData(eFileHeader.Filler, new string(' ', 1406));
            }

            return map;
        }

        /// <summary>
        /// Appends one payment segment to the pending C record. When no record is pending, a new
        /// one is started and stamped with the current _logicalRecordCount, and the record is
        /// written once it holds six segments. The totals are updated first, so the item trace
        /// number gets this payment's 1-based ordinal. The method returns true.
        /// </summary>
        private bool CreateEFTEntryDetail()
        {
            var validAmount = _depositAmount;

            var validRecipientID = _recipientID;
            var validPayeeName = _recipientName;
            var validInstitionalID = _institutionID.ToString("00#");
            var validBranchRoutingNo = _branchRoutingNumber.ToString("0000#");
            var validPayeeBankAccountNo = _bankAccountNumber;

            if (validBranchRoutingNo.Length > 0 && validPayeeBankAccountNo.Length > 0)
            {
                _totalNumberCreditTransactions++;
                _totalValueofCreditTransactions += validAmount;

                if ((_depositData == null) || (_depositData.DepositDataSegments.Count == 0))
                {
                    _depositData = new DepositData();
                    _depositData.LogicalRecordTypeID = "C";
                    // "00000000#" pads to nine digits, so record number 2 becomes "000000002",
                    // matching the nine-digit count in the header and footer.
                    _depositData.LogicalRecordCount = _logicalRecordCount.ToString("00000000#");
                    _depositData.OriginationControlData = _OriginatorsID + _FileCreationNumber.ToString("000#");
                }

                var depositDataSegment = new DepositData.DepositDataSegment();

                if (_transactionType == 0) //--If not using preferred destination, use company wide setting--
                {
                    _transactionType = _eftSettings.DefaultTransactionType;
                }
                depositDataSegment.TransactionType = _transactionType.ToString("00#");
                // "00000000.00" always gives two decimals. The first 8 characters plus the last 2
                // drop the decimal point: 1234.56 becomes "00001234.56" and then "0000123456", ten
                // characters, the width of a blank Amount field.
                var smallAmountString = validAmount.ToString("00000000.00");
                smallAmountString = smallAmountString.Substring(0, Math.Min(smallAmountString.Length, 8)) + smallAmountString.Substring(smallAmountString.Length - Math.Min(smallAmountString.Length, 2));
                depositDataSegment.Amount = smallAmountString;
                depositDataSegment.DateFundsAvailable = _DateFundsAvailable;
                // "0" plus a 3-digit institution plus a 5-digit routing number makes the
                // nine-character field.
                depositDataSegment.InstitutionalID = ("0" + validInstitionalID + validBranchRoutingNo);
                depositDataSegment.PayeeAccountNumber = EFTString.Str_Pad_Wrd(validPayeeBankAccountNo, 12, true);
                if (_RequireItemTraceNumber)
                {
                    // The trace number is 4 + 5 + 4 + 4 + 5 = 22 characters, the same width as the
                    // all-zero value used when item trace numbers are off. The last part is this
                    // payment's ordinal, so the third payment ends in "00003".
                    depositDataSegment.ItemTraceNumber = _DestinationDataCenter.Substring(0, 4) +
                                                      _DestinationDataCenter +
                                                      _FileCreationNumber.ToString("000#") +
                                                      _OriginatorsID.Substring(5, 4) +
                                                      _totalNumberCreditTransactions.ToString("00000");
                }
                else
                {
                    depositDataSegment.ItemTraceNumber = new string('0', 22);
                }

                depositDataSegment.StoredTransactionType = new string('0', 3);
                // Both the short and the long originator name come from the company name, cut to
                // 15 or 30 characters before padding.
                depositDataSegment.OriginatorShortName = EFTString.Str_Pad_Wrd(_CompanyName.Substring(0, Math.Min(_CompanyName.Length, 15)), 15, true);
                depositDataSegment.PayeeName = EFTString.Str_Pad_Wrd(validPayeeName.Substring(0, Math.Min(validPayeeName.Length, 30)), 30, true);
                depositDataSegment.OriginatorLongName = EFTString.Str_Pad_Wrd(_CompanyName.Substring(0, Math.Min(_CompanyName.Length, 30)), 30, true);
                depositDataSegment.OriginatorDirectClearerUserID = _OriginatorsID;
                depositDataSegment.OriginatorCrossReferenceNumber = EFTString.Str_Pad_Wrd(validRecipientID.Substring(0, Math.Min(validRecipientID.Length, 19)), 19, true);

                // Defaults for the unset returns fields are written back into the fields
                // themselves, so later segments reuse "000", "00000" and twelve spaces until
                // LoadEFTSettings runs again.
                if (_InstitutionalIDForReturns.Length == 0)
                {
                    _InstitutionalIDForReturns = "000";
                }

                if (_RoutingNumberForReturns.Length == 0)
                {
                    _RoutingNumberForReturns = "00000";
                }

                depositDataSegment.InstitutionalIDForReturns = "0" + _InstitutionalIDForReturns + _RoutingNumberForReturns;

                if (_AccountNumberForReturns.Length == 0)
                {
                    _AccountNumberForReturns = new string(' ', 12);
                }
                depositDataSegment.AccountNumberForReturns = (_AccountNumberForReturns);

                depositDataSegment.OriginatorSundryInformation = new string(' ', 15);
                depositDataSegment.Filler = new string(' ', 22);
                // With no settlement account the field holds two spaces; otherwise it holds a
                // two-digit code, so indicator 1 becomes "01".
                if (_SettlementAccountIndicator == 0)
                {
                    depositDataSegment.OriginatorDirectClearerSettlementCode = new string(' ', 2);
                }
                else
                {
                    depositDataSegment.OriginatorDirectClearerSettlementCode = _SettlementAccountIndicator.ToString("0#");
                }
                depositDataSegment.InvalidDataElementID = new string('0', 11);

                //This adds one transaction to the Deposit Data
                _depositData.DepositDataSegments.Add(depositDataSegment);

                //DEPOSIT DATA IS FULL WHEN IT HAS 6 SEGMENTS (6 DEPOSIT PAYMENTS, 1 PER LINE (ie. 1 PER EFT RECORD))
                if (_depositData.DepositDataSegments.Count == 6)
                {
                    _WriteDetailRecord(_depositData);
                    // Each written C record takes one sequence number, so the next record started
                    // gets the following number.
                    _logicalRecordCount++;
                    _depositSegments.Clear();
                    _depositData = null;
                }
            }
            return true;
        }

        /// <summary>
        /// The prefix and every segment field are joined in a fixed order with no separators, so
        /// positions come only from field widths and the order must stay in step with
        /// AddBlankSegment. The prefix is 1 + 9 + 14 = 24 characters.
        /// </summary>
        private void _WriteDetailRecord(DepositData depositData)
        {
            var deposit = new StringBuilder();
            deposit.Append(depositData.LogicalRecordTypeID);
            deposit.Append(depositData.LogicalRecordCount);
            deposit.Append(depositData.OriginationControlData);

            foreach (var depositDataSegment in depositData.DepositDataSegments)
            {
                deposit.Append(depositDataSegment.TransactionType);
                deposit.Append(depositDataSegment.Amount);
                deposit.Append(depositDataSegment.DateFundsAvailable);
                deposit.Append(depositDataSegment.InstitutionalID);
                deposit.Append(depositDataSegment.PayeeAccountNumber);
                deposit.Append(depositDataSegment.ItemTraceNumber);
                deposit.Append(depositDataSegment.StoredTransactionType);
                deposit.Append(depositDataSegment.OriginatorShortName);
                deposit.Append(depositDataSegment.PayeeName);
                deposit.Append(depositDataSegment.OriginatorLongName);
                deposit.Append(depositDataSegment.OriginatorDirectClearerUserID);
                deposit.Append(depositDataSegment.OriginatorCrossReferenceNumber);
                deposit.Append(depositDataSegment.InstitutionalIDForReturns);
                deposit.Append(depositDataSegment.AccountNumberForReturns);
                deposit.Append(depositDataSegment.OriginatorSundryInformation);
                deposit.Append(depositDataSegment.Filler);
                deposit.Append(depositDataSegment.OriginatorDirectClearerSettlementCode);
                deposit.Append(depositDataSegment.InvalidDataElementID);
            }
            _eftFile.WriteEFTRecord(deposit.ToString(), _HardReturn);
        }

        /// <summary>
        /// The blank widths add up to 240 characters, so a padding segment takes as much room as a
        /// filled one and every C record keeps the same length.
        /// </summary>
        private void AddBlankSegment(ref DepositData depositData)
        {
            var depositDataSegment = new DepositData.DepositDataSegment();
            depositDataSegment.TransactionType = new string(' ', 3);
            depositDataSegment.Amount = new string(' ', 10);
            depositDataSegment.DateFundsAvailable = new string(' ', 6);
            depositDataSegment.InstitutionalID = new string(' ', 9);
            depositDataSegment.PayeeAccountNumber = new string(' ', 12);
            depositDataSegment.ItemTraceNumber = new string(' ', 22);
            depositDataSegment.StoredTransactionType = new string(' ', 3);
            depositDataSegment.OriginatorShortName = new string(' ', 15);
            depositDataSegment.PayeeName = new string(' ', 30);
            depositDataSegment.OriginatorLongName = new string(' ', 30);
            depositDataSegment.OriginatorDirectClearerUserID = new string(' ', 10);
            depositDataSegment.OriginatorCrossReferenceNumber = new string(' ', 19);
            depositDataSegment.InstitutionalIDForReturns = new string(' ', 9);
            depositDataSegment.AccountNumberForReturns = new string(' ', 12);
            depositDataSegment.OriginatorSundryInformation = new string(' ', 15);
            depositDataSegment.Filler = new string(' ', 22);
            depositDataSegment.OriginatorDirectClearerSettlementCode = new string(' ', 2);
            depositDataSegment.InvalidDataElementID = new string(' ', 11);
            depositData.DepositDataSegments.Add(depositDataSegment);
        }

        /// <summary>
        /// Builds the Z record from the final count and the credit totals. Debit and
        /// error-correction fields are constant zeros.
        /// </summary>
        private FileFooterMap CreateFileFooter()
        {
            var map = new FileFooterMap();
            map.SetData(eFileFooter.LogicalRecordTypeID, "Z");
            map.SetData(eFileFooter.LogicalRecordCount, _logicalRecordCount.ToString("000000000"));
            map.SetData(eFileFooter.OriginatorsControlData, _OriginatorsID + _FileCreationNumber.ToString("000#"));
            map.SetData(eFileFooter.TotalValueOfDebitTransactions, new string('0', 14));  //--Constant 0
            map.SetData(eFileFooter.TotalNumberOfDebitTransactions, new string('0', 8)); //--Constant 0
            // Twelve integer digits plus two decimals, with the point dropped: a total of 1234.56
            // becomes "000000001234.56" and then "00000000123456", the 14-character width of the
            // zero debit total.
            var validOffsetTransactionAmount = _totalValueofCreditTransactions.ToString("000000000000.00");
            validOffsetTransactionAmount = validOffsetTransactionAmount.Substring(0, Math.Min(validOffsetTransactionAmount.Length, 12)) + validOffsetTransactionAmount.Substring(validOffsetTransactionAmount.Length - Math.Min(validOffsetTransactionAmount.Length, 2));
            map.SetData(eFileFooter.TotalValueOfCreditTransactions, validOffsetTransactionAmount);
            map.SetData(eFileFooter.TotalNumberOfCreditTransactions, _totalNumberCreditTransactions.ToString("0000000#"));
            map.SetData(eFileFooter.TotalValueOfErrorCorrectionsTypeE, new string('0', 14)); //--Constant 0 from here on
            map.SetData(eFileFooter.TotalNumberOfErrorCorrectionsTypeE, new string('0', 8));
            map.SetData(eFileFooter.TotalValueOfErrorCorrectionsTypeF, new string('0', 14));
            map.SetData(eFileFooter.TotalNumberOfErrorCorrectionsTypeF, new string('0', 8));
            map.SetData(eFileFooter.Filler, new string(' ', 1352));
            return map;
        }

        #endregion '  Private methods '

        #region '  IDisposable members '
        /// <summary>
        /// Standard dispose pattern; only _fcnm is released.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _fcnm.Dispose();
            }
        }
        #endregion '  IDisposable members '

        /// <summary>
        /// Line break placed between the paragraphs of the long error and warning messages.
        /// </summary>
        private static string CrtLnf = "\r\n";
        private string _DateFundsAvailable = string.Empty;

        private string _CompanyName = string.Empty;
        private string _OriginatorsID = string.Empty;
        private string _DestinationDataCenter = string.Empty;
        private string _InstitutionalIDForReturns = string.Empty;
        private string _RoutingNumberForReturns = string.Empty;
        private string _AccountNumberForReturns = string.Empty;

        private string _SettlementInstitutionID = String.Empty;
        private string _SettlementRoutingNumber = String.Empty;

        private string _strFileCreationDate = String.Empty;
        /// <summary>
        /// Cleared each time a C record is written.
        /// </summary>
        private List<DepositData.DepositDataSegment> _depositSegments = new List<DepositData.DepositDataSegment>();

        /// <summary>
        /// Sequence number that the next record written will carry. WriteHeader resets it to 1.
        /// </summary>
        private int _logicalRecordCount = 1;

        // ************************************************
        // ********** Private variables used to create and write the deposit data.
        private decimal _depositAmount = 0.00m;
        /// <summary>
        /// The running totals feed the Z record and GetTotalNumberOfPayments and
        /// GetTotalValueOfPayments. WriteHeader resets them.
        /// </summary>
        private decimal _totalValueofCreditTransactions = 0.00m;
        private int _totalNumberCreditTransactions = 0;
        private string _recipientID = string.Empty;
        private string _recipientName = string.Empty;
        private uint _institutionID = 0;
        private uint _branchRoutingNumber = 0;
        private ushort _transactionType = 0;
        private string _bankAccountNumber = string.Empty;
        // ************************************************

        private string _longErrorMessage = string.Empty;
        private string _shortErrorMessage = string.Empty;

        /// <summary>
        /// Tracks the life of _eftFile so CloseEFTFile and DeleteEFTFile act only when a file is
        /// open or closed.
        /// </summary>
        private enum EFTFileState
        {
            NoFile,
            CreatedAndOpen,
            CreatedAndClosed
        }

        private ICanadianEFTSettings _eftSettings;
        private FileCreationNumberManager _fcnm = new FileCreationNumberManager();
        private DateTime _FileCreationDate;
        private int _FileCreationNumber;

        /// <summary>
        /// A value of 0 means no settlement account. It selects the header filler and the
        /// settlement code in each segment.
        /// </summary>
        private int _SettlementAccountIndicator;
        private bool _RequireItemTraceNumber;
        /// <summary>
        /// When true each record is followed by a line break; otherwise the records are written
        /// back to back.
        /// </summary>
        private bool _HardReturn;


        private EFTFile _eftFile;
        private EFTFileState _eftFileState;
        private Assembler _assembler;
        /// <summary>
        /// The C record being filled, or null when none is pending.
        /// </summary>
        private DepositData _depositData;
    }

    /// <summary>
    /// One C record: the 24-character prefix fields and up to six payment segments.
    /// _WriteDetailRecord writes only the string fields.
    /// </summary>
    public class DepositData
    {
        #region '  Public methods '
        public string LogicalRecordTypeID { get; set; }
        public string LogicalRecordCount { get; set; }
        public string OriginationControlData { get; set; }
        public List<DepositDataSegment> DepositDataSegments = new List<DepositDataSegment>();

        /// <summary>
        /// A struct, so each segment is built in full before it is added to the list.
        /// </summary>
        public struct DepositDataSegment
        {
            public int LogicalRecordCount;
            public int SegmentID;

            public string TransactionType;
            public string Amount;
            public string DateFundsAvailable;
            public string InstitutionalID;
            public string PayeeAccountNumber;

            public string ItemTraceNumber;

            public string StoredTransactionType;
            public string OriginatorShortName;
            public string PayeeName;
            public string OriginatorLongName;
            public string OriginatorDirectClearerUserID;
            public string OriginatorCrossReferenceNumber;
            public string InstitutionalIDForReturns;
            public string AccountNumberForReturns;
            public string OriginatorSundryInformation;

            public string Filler;

            public string OriginatorDirectClearerSettlementCode;

            public string InvalidDataElementID;
        }
        #endregion '  Public methods '
    }
    /// <summary>
    /// Turns a field map into header or footer text. Only FileHeader and FileFooter have
    /// definitions; detail records are built elsewhere.
    /// </summary>
    public class Assembler
    {
        #region '  Public methods '
        public enum eRecordType
        {
            FileHeader,
            PaymentDetail,
            FileFooter
        }

        /// <summary>
        /// Walks the definition's field names in order and joins their values. A field missing from
        /// the map adds an empty string, so the widths must already be set in the map.
        /// </summary>
        public string GenerateRecordFile(eRecordType recordType, AssemblerMap dataMap)
        {
            // Get the description for the record type.
            var recordDescription = GetRecordDefiniton(recordType);

            var sb = new StringBuilder();

            for (var i = 0; i < recordDescription.Length; i++)
            {
                var fieldValue = dataMap.GetData(recordDescription[i]);
                sb.Append(fieldValue);
            }

            return sb.ToString();
        }
        #endregion '  Public methods '

        string[] GetRecordDefiniton(eRecordType recordType)
        {
            switch (recordType)
            {
                case eRecordType.FileHeader:
                    return FileHeader.Definition();
                case eRecordType.FileFooter:
                    return FileFooter.Definition();
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Holds the field values of one record by field name.
    /// </summary>
    public class AssemblerMap
    {
        Dictionary<string, string> map = new Dictionary<string, string>();

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated name, so each field can be set
        /// only once per map.
        /// </summary>
        protected void SetData(string fieldName, string value)
        {
                map.Add(fieldName, value);
        }

        public string GetData(string key)
        {
            string value = String.Empty;
            // Unknown keys return an empty string rather than throwing.
            return map.TryGetValue(key, out value) ? value : String.Empty;
        }
    }

    /// <summary>
    /// Wraps one StreamWriter for one path, with create, write, close and delete.
    /// </summary>
    public class EFTFile
    {
        private StreamWriter _readableWriter;
        private string _filePath = "";

        public EFTFile(string filePath)
        {
            _filePath = filePath;
        }

        /// <summary>
        /// Passing false for append truncates an existing file. The StreamWriter constructor throws
        /// rather than returning null, which is why callers wrap this call in try/catch.
        /// </summary>
        public bool CreateFile()
        {
            this._readableWriter = new StreamWriter(_filePath, false);

            return this._readableWriter != null;
        }

        /// <summary>
        /// Writes made before CreateFile are silently dropped.
        /// </summary>
        public void WriteEFTRecord(string record, bool hardReturns)
        {
            if (this._readableWriter != null)
            {
                if (hardReturns)
                {
                    this._readableWriter.WriteLine(record);
                }
                else
                {
                    this._readableWriter.Write(record);
                }
            }
        }

        public void CloseEFTFile()
        {
            if (this._readableWriter != null)
            {
                this._readableWriter.Close();
            }
        }

        /// <summary>
        /// The writer is closed first, then the file deleted. Any delete exception is traced and
        /// turned into false.
        /// </summary>
        public bool DeleteEFTFile()
        {
            var success = true;
            this.CloseEFTFile();

            try
            {
                File.Delete(_filePath);
            }
            catch (Exception e)
            {
                success = false;
                System.Diagnostics.Trace.WriteLine(e.Message);
            }

            return success;
        }
    }
}
