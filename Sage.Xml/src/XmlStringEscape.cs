using System.Text;

namespace Sage.Xml
{
    /// <summary>
    /// Escapes the five XML special characters of a string, so that it can travel as text inside
    /// XML (task arguments, message return values), and turns them back.
    /// </summary>
    public static class XmlStringEscape
    {
        /// <summary>
        /// Replaces &amp;, &lt;, &gt;, &quot; and &apos; by their entities. Null stays null.
        /// </summary>
        public static string Escape(string text)
        {
            if (text == null)
                return null;

            StringBuilder escaped = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                switch (c)
                {
                    case '&': escaped.Append("&amp;"); break;
                    case '<': escaped.Append("&lt;"); break;
                    case '>': escaped.Append("&gt;"); break;
                    case '"': escaped.Append("&quot;"); break;
                    case '\'': escaped.Append("&apos;"); break;
                    default: escaped.Append(c); break;
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// Turns the entities written by <see cref="Escape"/> back into their characters. Null
        /// stays null.
        /// </summary>
        public static string UnEscape(string text)
        {
            if (text == null)
                return null;

            // "&amp;" goes last, so "&amp;lt;" gives "&lt;" and not "<".
            return text.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"")
                       .Replace("&apos;", "'").Replace("&amp;", "&");
        }
    }
}
