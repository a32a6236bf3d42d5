using System;
using System.IO;
using System.Text;

namespace Sage.StringUtility
{
    /// <summary>
    /// Collects text, such as generated source code, and hands it out as one string or saves it
    /// to a file. Text is written as given: lines carry their own line ends.
    /// </summary>
    public class TextDocumentBuilder
    {
        private readonly StringBuilder _text = new StringBuilder();

        public void Clear()
        {
            _text.Length = 0;
        }

        public void Write(string text)
        {
            _text.Append(text);
        }

        public string GetDocumentText()
        {
            return _text.ToString();
        }

        /// <summary>
        /// Writes the text to the file, replacing it.
        /// </summary>
        /// <returns>false when the file could not be written.</returns>
        public bool SaveDocument(string path)
        {
            try
            {
                File.WriteAllText(path, _text.ToString());
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
