/*
 * Gives one shared ZipFileWrapper for opening zip archives.
 */
namespace Sage.SystemWrapper.IO.Compression
{
    public class CompressionContainer
    {
        public ZipFileWrapper ZipFile { get; } = new ZipFileWrapper();
    }
}
