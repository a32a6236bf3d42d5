/*
 * Checks and creates folders through virtual methods, so that a test can replace them.
 */
using System.IO;

namespace Sage.SystemWrapper.IO
{
    public class DirectoryWrapper
    {
        public virtual bool Exists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// Creates any missing parent folders, and does nothing when the folder already exists.
        /// </summary>
        public virtual DirectoryInfo CreateDirectory(string path)
        {
            return Directory.CreateDirectory(path);
        }
    }
}
