/*
 * Passes entry creation to the wrapped ZipArchive, which stays open until Dispose; entries added
 * in Create or Update mode are written out when it is disposed.
 */
using System.IO.Compression;

namespace Sage.SystemWrapper.IO.Compression
{
    internal class ZipArchiveWrapper : IZipArchive
    {
        private readonly ZipArchive _archive;

        internal ZipArchiveWrapper(ZipArchive archive)
        {
            _archive = archive;
        }

        /// <summary>
        /// Reads the file and compresses it into a new entry with the given name.
        /// </summary>
        public ZipArchiveEntry CreateEntryFromFile(string sourceFileName, string entryName)
        {
            return _archive.CreateEntryFromFile(sourceFileName, entryName);
        }

        public ZipArchiveEntry CreateEntry(string entryName)
        {
            return _archive.CreateEntry(entryName);
        }

        public void Dispose()
        {
            _archive.Dispose();
        }
    }
}
