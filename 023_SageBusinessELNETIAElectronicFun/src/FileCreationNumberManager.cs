using System;
using Sage.Data.ELNETIA;
using VelreLor.Accounting;

namespace Sage.Business.ELNETIA.ElectronicFundsTransfer
{
    /// <summary>
    /// Class to encapsulate logic to handle cash management master file last number
    /// </summary>
    internal class FileCreationNumberManager : IDisposable
    {
        /// <summary>
        /// File creation number will wrap around to 1 after reaching 9999
        /// </summary>
	    private const double FileCreationNumberWrapAroundValue = 9999;

        /// <summary>
        /// The destination data center
        /// </summary>
        public string DestinationDataCentre { get; set; }

        /// <summary>
        /// Holds the original value from the database when it is retrieved.
        /// Used for checking if this is the same value in the database in order to verify
        /// if we are attempting to overwrite a value which might be being used.
        /// </summary>
        private double _originalFileCreationNumber { get; set; }

        /// <summary>
        /// Sets the original file creation number.
        /// </summary>
        /// <value>
        /// The original file creation number.
        /// </value>
        public double OriginalFileCreationNumber { set { this._originalFileCreationNumber = value; } }

        /// <summary>
        /// File opener object used to access data files
        /// </summary>
        private FileOpenerUtility _fileOpener = new FileOpenerUtility();

        /// <summary>
        /// CM Master file number
        /// </summary>
        private short _cmmFileNum = 0;

        /// <summary>
        /// The CM master repository, created on first use
        /// </summary>
        private CMMasterRepository _repository;

        /// <summary>
        /// Read-only property for the CMM file object
        /// </summary>
        private CMMasterRepository _cmMasterRepository
        {
            // The repository is created once; if opening the data file or session throws, the
            // half-initialised repository is discarded, the data file closed and the exception
            // passed on, so the next use tries again.
            get
            {
                if (_repository == null)
                {
                    try
                    {
                        _repository = new CMMasterRepository();
                        _cmmFileNum = _fileOpener.OpenDataFile("master", "cmm");
                        _cmMasterRepository.OpenSession(ELNETIASessionFactory.GetELNETIASession().CompanyDataFolder,_cmmFileNum);
                    }
                    catch (Exception)
                    {
                        _repository = null;
                        closeFiles();
                        throw;
                    }
                }
                return _repository;
            }
        }

        /// <summary>
        /// Gets the file creation number original and prefill.
        /// </summary>
        /// <param name="originalValue">The original value.</param>
        /// <param name="prefillValue">The prefill value.</param>
        public void GetFileCreationNumberOriginalAndPrefill(out double originalValue, out double prefillValue)
        {
            originalValue = 0;
            prefillValue = 0;

            double originalCreationValue = 0;
            // A missing last number for this destination is stored as 0, so the first file for a
            // new destination is prefilled with 1.
            if (!_cmMasterRepository.ReadLastNumber(DestinationDataCentre, out originalCreationValue))
            {
                originalCreationValue = 0;
                _cmMasterRepository.WriteLastNumber(DestinationDataCentre, originalCreationValue);
            }

            // Remembered so IsIncrementByOne and IsOriginalValueSame can compare against the value
            // read here.
            _originalFileCreationNumber = originalCreationValue;
            originalValue = originalCreationValue;
            prefillValue = originalCreationValue + 1;
            // Wraps after the maximum: a stored 9999 gives a prefill of 1, while a stored 41 gives
            // 42.
            if (prefillValue > FileCreationNumberWrapAroundValue)
            {
                prefillValue = 1;
            }
        }

        /// <summary>
        /// Determines whether the input file creation number is one greater than the original value passed in.
        /// </summary>
        /// <param name="fileCreationNumber">
        /// The input file creation number.
        /// </param>
        public bool IsIncrementByOne(int fileCreationNumber)
        {
            var retValue = false;
            // At the wrap value the only accepted successor is 1, matching the prefill rule.
            if (_originalFileCreationNumber == FileCreationNumberWrapAroundValue)
            {
                if (fileCreationNumber == 1)
                {
                    retValue = true;
                }
            }
            else if (fileCreationNumber == (_originalFileCreationNumber + 1))
            {
                retValue = true;
            }
            return retValue;
        }

        /// <summary>
        /// Check to see if we have the same value as what was originally retrieved from the database.
        /// </summary>
        public Boolean IsOriginalValueSame()
        {
            double currentValue = 0;

            // The return value is ignored, so a failed read compares 0 against the original value.
            _cmMasterRepository.ReadLastNumber(DestinationDataCentre, out currentValue);
            if (currentValue != _originalFileCreationNumber)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines if the original value matches the one on retrieved from the database
        /// </summary>
        /// <param name="originalValue">The original value.</param>
        /// <returns>
        ///   <c>true</c> if the specified original value matches the stored value; otherwise, <c>false</c>.
        /// </returns>
        public Boolean IsOriginalValueSame(double originalValue)
        {
            // Overwrites the remembered original before comparing, which also changes what
            // IsIncrementByOne later compares against.
            this._originalFileCreationNumber = originalValue;
            return this.IsOriginalValueSame();
        }

        /// <summary>
        /// Tries to lock the file 
        /// </summary>
        public bool Lock()
        {
            return _cmMasterRepository.LockLastNumber(this.DestinationDataCentre);
        }

        /// <summary>
        /// Tries to unlock the file
        /// </summary>
        public bool Unlock()
        {
            return _cmMasterRepository.UnlockLastNumber();
        }

        /// <summary>
        /// Tries to lock the file, if it can get a lock then returns true, otherwise false
        /// </summary>
        public bool TestLock()
        {
            // Only a record-not-available error means the lock is held elsewhere; other marshal
            // errors fall through and are treated as lockable.
            try
            {
                _cmMasterRepository.LockLastNumber(this.DestinationDataCentre);
            }
            catch(Sage.Data.ELNETIA.Transactional.TSMarshalDataException ex)
            {
                if (ex.GetErrorCode().Equals(Sage.Data.ELNETIA.tsErrorCodes.tsERecordNotAvail))
                    return false;
            }

            // The lock taken only for testing is released before reporting success.
            _cmMasterRepository.UnlockLastNumber();
            return true;
        }

        /// <summary>
        /// Updates the specified file creation number.
        /// </summary>
        /// <param name="fileCreationNumber">The file creation number.</param>
        public bool Update(double fileCreationNumber)
        {
            bool retValue = true;
            try
            {
                // Any failure during the update is reported as false rather than thrown.
                _cmMasterRepository.UpdateLastNumber(this.DestinationDataCentre, fileCreationNumber);
            }
            catch (Exception)
            {
                retValue = false;
            }
            return retValue;
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        private void closeFiles()
        {
            // A file number of 0 means no data file was opened or it was already closed, so
            // repeated Dispose calls are harmless.
            if (this._cmmFileNum != 0 && this._fileOpener != null)
            {
                this._fileOpener.CloseDataFile(this._cmmFileNum);
                this._cmmFileNum = 0;
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                closeFiles();
            }
        }
    }
}
