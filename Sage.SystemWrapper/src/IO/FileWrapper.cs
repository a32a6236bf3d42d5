using System.IO;

namespace Sage.SystemWrapper.IO
{
    public class FileWrapper
    {
        public virtual bool Exists(string path)
        {
            return File.Exists(path);
        }

        public virtual void Delete(string path)
        {
            File.Delete(path);
        }

        public virtual void WriteAllText(string path, string contents)
        {
            File.WriteAllText(path, contents);
        }

        /// <summary>
        /// Appends the line and a line break, creating the file when it is missing.
        /// </summary>
        public virtual void AppendLine(string path, string line)
        {
            File.AppendAllText(path, line + System.Environment.NewLine);
        }

        /// <summary>
        /// The text of the file; null when it is missing or cannot be read.
        /// </summary>
        public virtual string TryReadAllText(string path)
        {
            try
            {
                return File.ReadAllText(path);
            }
            catch (IOException)
            {
                return null;
            }
            catch (System.UnauthorizedAccessException)
            {
                return null;
            }
        }
    }
}
