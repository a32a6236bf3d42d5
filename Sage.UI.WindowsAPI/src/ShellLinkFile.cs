using System;
using System.IO;
using System.Text;

namespace Sage.UI.WindowsAPI
{
    /// <summary>
    /// A Windows shortcut (.lnk) file: its target path, arguments and working directory, read
    /// from the shell link file format.
    /// </summary>
    public class ShellLinkFile
    {
        private const int HeaderSize = 0x4C;
        private const int HasLinkTargetIDList = 0x01;
        private const int HasLinkInfo = 0x02;
        private const int HasName = 0x04;
        private const int HasRelativePath = 0x08;
        private const int HasWorkingDir = 0x10;
        private const int HasArguments = 0x20;
        private const int IsUnicode = 0x80;

        private string _linkFile;
        private string _path = string.Empty;
        private string _relativePath = string.Empty;
        private string _workingDirectory = string.Empty;
        private string _arguments = string.Empty;

        /// <summary>
        /// Reads the shortcut; throws when the file is missing or is not a shortcut.
        /// </summary>
        public void Open(string linkFile)
        {
            byte[] data = File.ReadAllBytes(linkFile);
            if (data.Length < HeaderSize || BitConverter.ToInt32(data, 0) != HeaderSize)
            {
                throw new InvalidDataException(linkFile + " is not a shell link file.");
            }

            _linkFile = linkFile;
            int flags = BitConverter.ToInt32(data, 0x14);
            int pos = HeaderSize;

            if ((flags & HasLinkTargetIDList) != 0)
            {
                pos += 2 + BitConverter.ToUInt16(data, pos);
            }

            _path = string.Empty;
            if ((flags & HasLinkInfo) != 0)
            {
                _path = ReadLinkInfoPath(data, pos);
                pos += BitConverter.ToInt32(data, pos);
            }

            bool unicode = (flags & IsUnicode) != 0;
            string name = (flags & HasName) != 0 ? ReadStringData(data, ref pos, unicode) : string.Empty;
            _relativePath = (flags & HasRelativePath) != 0 ? ReadStringData(data, ref pos, unicode) : string.Empty;
            _workingDirectory = (flags & HasWorkingDir) != 0 ? ReadStringData(data, ref pos, unicode) : string.Empty;
            _arguments = (flags & HasArguments) != 0 ? ReadStringData(data, ref pos, unicode) : string.Empty;

            // A link that holds only a relative path points at its target from the link's folder.
            if (_path.Length == 0 && _relativePath.Length > 0)
            {
                _path = RelativeTarget();
            }
        }

        /// <summary>
        /// Finds a target that has moved: when the stored path no longer exists but the relative
        /// path from the link's folder does, that one is used. The window handle would own any
        /// prompt; none is shown.
        /// </summary>
        public void Resolve(IntPtr ownerWindow)
        {
            if (!File.Exists(_path) && !Directory.Exists(_path) && _relativePath.Length > 0)
            {
                string relative = RelativeTarget();
                if (File.Exists(relative) || Directory.Exists(relative))
                {
                    _path = relative;
                }
            }
        }

        public string GetPath()
        {
            return _path;
        }

        public string GetArguments()
        {
            return _arguments;
        }

        public string GetWorkingDirectory()
        {
            return _workingDirectory;
        }

        public void Close()
        {
            _linkFile = null;
        }

        private string RelativeTarget()
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(_linkFile));
            return Path.GetFullPath(Path.Combine(folder, _relativePath.Replace('\\', Path.DirectorySeparatorChar)));
        }

        /// <summary>
        /// The target from the LinkInfo block: the local base path, or the network share name,
        /// followed by the common path suffix.
        /// </summary>
        private static string ReadLinkInfoPath(byte[] data, int start)
        {
            int headerSize = BitConverter.ToInt32(data, start + 4);
            int infoFlags = BitConverter.ToInt32(data, start + 8);
            int localBasePathOffset = BitConverter.ToInt32(data, start + 16);
            int networkLinkOffset = BitConverter.ToInt32(data, start + 20);
            int suffixOffset = BitConverter.ToInt32(data, start + 24);

            string basePath = string.Empty;
            string suffix = ReadAnsiz(data, start + suffixOffset);

            if ((infoFlags & 0x1) != 0)
            {
                basePath = headerSize >= 0x24
                    ? ReadUnicodez(data, start + BitConverter.ToInt32(data, start + 28))
                    : ReadAnsiz(data, start + localBasePathOffset);
                if (headerSize >= 0x24)
                {
                    suffix = ReadUnicodez(data, start + BitConverter.ToInt32(data, start + 32));
                }
            }
            else if ((infoFlags & 0x2) != 0)
            {
                int link = start + networkLinkOffset;
                basePath = ReadAnsiz(data, link + BitConverter.ToInt32(data, link + 8));
                if (suffix.Length > 0 && !basePath.EndsWith("\\"))
                {
                    basePath += "\\";
                }
            }

            return basePath + suffix;
        }

        private static string ReadStringData(byte[] data, ref int pos, bool unicode)
        {
            int count = BitConverter.ToUInt16(data, pos);
            pos += 2;
            int length = unicode ? count * 2 : count;
            string value = (unicode ? Encoding.Unicode : Encoding.Default).GetString(data, pos, length);
            pos += length;
            return value;
        }

        private static string ReadAnsiz(byte[] data, int pos)
        {
            int end = pos;
            while (end < data.Length && data[end] != 0)
            {
                end++;
            }
            return Encoding.Default.GetString(data, pos, end - pos);
        }

        private static string ReadUnicodez(byte[] data, int pos)
        {
            int end = pos;
            while (end + 1 < data.Length && (data[end] != 0 || data[end + 1] != 0))
            {
                end += 2;
            }
            return Encoding.Unicode.GetString(data, pos, end - pos);
        }
    }
}
