/*
 * Collects attribute declarations for a generated element and renders each one as a bracketed
 * source line followed by a separate newline entry. Element builders copy these lines into their
 * output before the element's own text.
 */
using System.Collections.Specialized;
using System.Text;

namespace Sage.CodeBuilder
{
    public class Attributes
    {
        StringCollection m_attributeDeclaration = new StringCollection();

        public Attributes()
        {
        }

        public bool HasAttributes
        {
            get { return m_attributeDeclaration.Count > 0; }
        }

        public void Add(string attributeDeclaration)
        {
            m_attributeDeclaration.Add(attributeDeclaration);
        }

        public StringCollection Text
        {
            get
            {
                StringCollection text = new StringCollection();
                for (int i = 0; i < m_attributeDeclaration.Count; i++)
                {
                    StringBuilder sb = new StringBuilder();

                    // Brackets are added only when they are missing, so "Serializable" and
                    // "[Serializable]" both render as "[Serializable]". Each declaration adds two
                    // entries to the result: the text, then a newline.
                    if (!m_attributeDeclaration[i].StartsWith("["))
                        sb.Append("[");

                    sb.Append(m_attributeDeclaration[i]);

                    if (!m_attributeDeclaration[i].EndsWith("]"))
                        sb.Append("]");

                    text.Add(sb.ToString());
                    text.Add(System.Environment.NewLine);
                }
                return text;
            }
        }

        public override string ToString()
        {
            return Text.ToString();
        }
    }
}
