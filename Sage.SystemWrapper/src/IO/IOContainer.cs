/*
 * Groups the file, folder and zip wrappers; each is made once and shared by every caller.
 */
namespace Sage.SystemWrapper.IO
{
    public class IOContainer
    {
        public FileWrapper File { get; } = new FileWrapper();
        public DirectoryWrapper Directory { get; } = new DirectoryWrapper();
        public Compression.CompressionContainer Compression { get; } = new Compression.CompressionContainer();
    }
}
