/*
 * Opens the archive file in the given mode and returns it wrapped; the caller owns the result and
 * must dispose it.
 */
using System.IO.Compression;

namespace Sage.SystemWrapper.IO.Compression
{
    public class ZipFileWrapper
    {
        public virtual IZipArchive Open(string archiveFileName, ZipArchiveMode mode)
        {
            return new ZipArchiveWrapper(ZipFile.Open(archiveFileName, mode));
        }
    }
}
