/*
 * Validates a migration location set in ServerLocation, throwing ArgumentException or
 * DirectoryNotFoundException at the first rule it breaks and returning normally otherwise. An old
 * location must exist and, unless it is a data folder or sub-folder checks are disabled, hold a
 * Global folder; a new location needs only its parent folder to exist.
 */
using System;
using System.IO;

namespace Sage.Business.MINOVIO.ServerMigrator
{
    /// <summary>
    /// Checks a server or data folder location before a migration: an old location must exist (with
    /// its Global folder, for a server), a new one must be reachable; a UNC path can be required.
    /// </summary>
    public class ServerLocationValidator
    {
        private readonly Utility.ServerLocationTypeEnum _type;
        /// <summary>
        /// Starts on; DisableSubFolderValidation turns it off for good, since nothing sets it back.
        /// </summary>
        private bool _validateSubFolders = true;

        public ServerLocationValidator(Utility.ServerLocationTypeEnum type)
        {
            _type = type;
        }

        public string ServerLocation { get; set; }

        public bool ValidationEnabledForUNCPath { get; set; }

        public bool IsDataFolderValidation { get; set; }

        public string FullServerPath
        {
            get { return Path.GetFullPath(ServerLocation); }
        }

        public void DisableSubFolderValidation()
        {
            _validateSubFolders = false;
        }

        public void ValidateServerLocation()
        {
            if (string.IsNullOrWhiteSpace(ServerLocation))
                throw new ArgumentException("The location is empty.");
            // Only old locations face the UNC rule: \\server\share passes, C:\Data fails.
            if (ValidationEnabledForUNCPath && _type == Utility.ServerLocationTypeEnum.Old && !ServerLocation.StartsWith(@"\\", StringComparison.Ordinal))
                throw new ArgumentException("The location " + ServerLocation + " must be a UNC path (\\\\server\\share).");
            if (_type == Utility.ServerLocationTypeEnum.Old)
            {
                if (!Directory.Exists(ServerLocation))
                    throw new DirectoryNotFoundException("The location " + ServerLocation + " does not exist.");
                if (!IsDataFolderValidation && _validateSubFolders && !Directory.Exists(Path.Combine(ServerLocation, "Global")))
                    throw new DirectoryNotFoundException("The location " + ServerLocation + " holds no Global folder.");
            }
            else if (!Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(ServerLocation).TrimEnd('\\', '/'))))
            {
                // Reached for a new location whose parent is missing: D:\New\Server\ is trimmed to
                // D:\New\Server, so D:\New must exist, while the location itself need not.
                throw new DirectoryNotFoundException("The location " + ServerLocation + " cannot be reached.");
            }
        }
    }
}
