/*
 * Lists the zip archive calls that callers use; disposing it closes the archive.
 */
using System;
using System.IO.Compression;

namespace Sage.SystemWrapper.IO.Compression
{
    public interface IZipArchive : IDisposable
    {
        ZipArchiveEntry CreateEntryFromFile(string sourceFileName, string entryName);

        ZipArchiveEntry CreateEntry(string entryName);
    }
}
