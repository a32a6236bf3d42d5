/*
 * Declares the COM contract for writing a Canadian EFT deposit file. It sets a destination data
 * centre and reads, validates, locks, updates and unlocks that centre's file-creation number. It
 * takes the company's EFT settings and prepares for writing with a number and two dates. It then
 * opens the file, writes a header, detail records and a footer, and closes or deletes the file.
 * Most operations report failure by returning false, together with an error message out parameter
 * or the long and short error-message methods. The file's payments are totalled in count and
 * value.
 */
using System;

namespace VelreLor.Accounting.Sales
{
	/// <summary>Writes a Canadian EFT deposit file (COM interface of ProgId CanadianEFT).</summary>
	public interface ICanadianEFT
	{
		string ElectronicFilePathText { get; set; }

		string SettingsLocationText { get; set; }

		void SetDestinationDataCentre(string destDataCentre);

		void GetFileCreationNumberOriginalAndPrefill(out double originalValue, out double prefillValue);

		bool ValidateDates(DateTime dateFundsAvailable, DateTime fileCreationDate, out string errorMessage);

		bool ValidatePath(string filePath, out string errorMessage);

		bool ValidateFileCreationNumberIncrementByOne(int fileCreationNumber, out string errorMessage);

		bool ValidateFileCreationNumberOriginalValueSame(out string errorMessage);

		bool ValidateFileCreationNumberOriginalValueSame(double originalValue, out string errorMessage);

		bool ValidateCompanyEFTSettings(out string errorMessage);

		bool TestLockFileCreationNumber(out string errorMessage);

		bool LockFileCreationNumber(out string errorMessage);

		bool UnlockFileCreationNumber(out string errorMessage);

		bool UpdateFileCreationNumber(double fileCreationNumber, out string errorMessage);

		void InitForWritingFile(int fileCreationNumber, DateTime fundsAvailableDate, DateTime fileCreationDate);

		void SetEFTSettings(ICanadianEFTSettings eftSettings);

		bool OpenEFTFile(string fileName, bool closeFile);

		bool WriteHeader();

		bool WriteDetailRecord(string recipientID, string recipientName, double depositAmount, uint institutionID,
			uint branchRoutingNumber, string bankAccountNumber, UInt16 transactionType);

		bool WriteFooter();

		string GetLongErrorMessage();

		string GetShortErrorMessage();

		void CloseEFTFile();

		bool DeleteEFTFile();

		double GetTotalNumberOfPayments();

		double GetTotalValueOfPayments();
	}
}
