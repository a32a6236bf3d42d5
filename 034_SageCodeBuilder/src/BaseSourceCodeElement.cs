/*
 * Base for every generated code element. It holds the name, access modifier, XML comment,
 * attributes and region that all elements share, plus a line buffer that derived classes fill.
 * GetElementText clears the buffer and calls the derived BuildElement, which appends text through
 * the protected helpers; a caller such as ClassElement then copies those lines into its own
 * buffer. Indentation is a count of tab characters that PushTabIndent and PopTabIndent move, and
 * that count is prepended whenever a new line is started.
 */
using System.Collections.Specialized;

namespace Sage.CodeBuilder
{
    public abstract class BaseSourceCodeElement
    {
        /// <summary>
        /// Holds one entry per emitted line. An entry may or may not end in a newline, and a lone
        /// Environment.NewLine entry stands for a line break.
        /// </summary>
        StringCollection m_elementText = new StringCollection();


        string m_elementName;
        AccessModifier m_accessModifier;
        XmlComment m_xmlComment = new XmlComment();
        Attributes m_attributes = new Attributes();
        string m_regionName;
        /// <summary>
        /// Current indent depth, which never goes below zero because PopTabIndent stops there.
        /// GetElementText does not reset it, so each BuildElement must pop every indent it pushes.
        /// </summary>
        int m_tabCounter;


        /// <summary>
        /// Each dervied class must implement this method
        /// </summary>
        protected abstract void BuildElement();

        public BaseSourceCodeElement(string elementName, AccessModifier accessModifier)
        {
            m_elementName = elementName;
            m_accessModifier = accessModifier;
        }

        public string Name
        {
            get { return m_elementName; }
        }

        public AccessModifier Access
        {
            get { return m_accessModifier; }
            protected set { m_accessModifier = value; }
        }

        public XmlComment Comment
        {
            get { return m_xmlComment; }
        }

        public Attributes Attributes
        {
            get { return m_attributes; }
        }

        public string Region
        {
            get { return m_regionName; }
            set
            {
                m_regionName = value;
            }
        }

        #region Protected Methods

        protected int TabCounter
        {
            get { return m_tabCounter; }
        }

        /// <summary>
        /// The indent grows only after the brace is written, so the brace stays at the outer level
        /// and the block contents sit one tab deeper. CloseCurlyBraces pops first for the same
        /// reason.
        /// </summary>
        protected void OpenCurlyBraces(bool addLeadingNewline, bool addTrailingNewline)
        {
            if (addLeadingNewline) AddNewline();

            AddSourceLine("{", addTrailingNewline);
            PushTabIndent();
        }
        protected void CloseCurlyBraces(bool addLeadingNewline, bool addTrailingNewline)
        {
            PopTabIndent();

            if (addLeadingNewline) AddNewline();
            AddSourceLine("}", addTrailingNewline);
        }
        protected void OpenCloseBraces(bool addLeadingNewline, bool addTrailingNewline)
        {
            if (addLeadingNewline) AddNewline();

            AddSourceLine("{}", addTrailingNewline);
        }
        protected void AddNewline()
        {
            m_elementText.Add(System.Environment.NewLine);
        }
        /// <summary>
        /// Adds the block of code to the class with tab spaces and newlines preserved.
        /// </summary>
        protected void AddSourceBlock(StringCollection block)
        {
            // An empty block still emits one newline, so an empty body keeps a line break between
            // its braces.
            if (block.Count > 0)
                foreach (string line in block)
                    AddSourceLine(line, false);
            else
                AddNewline();
        }
        protected void AddSourceFragment(string fragment)
        {
            AddSourceFragment(fragment, false);
        }
        /// <summary>
        /// Appends to the last buffered line instead of starting a new one, creating an empty line
        /// first if the buffer is empty. Tabs are added only when isStartOfLine is true; at depth
        /// 1, ("public", true) followed by (" Foo", false) gives "\tpublic Foo".
        /// </summary>
        protected void AddSourceFragment(string fragment, bool isStartOfLine)
        {
            if (m_elementText.Count == 0)
                m_elementText.Add("");

            if (isStartOfLine)
                m_elementText[m_elementText.Count - 1] += getTabSpacing();

            m_elementText[m_elementText.Count - 1] += fragment;
        }
        protected void AddSourceLine(string sourceLineText, bool addNewline)
        {
            sourceLineText = getTabSpacing() + sourceLineText;

            if (addNewline)
                sourceLineText += System.Environment.NewLine;

            m_elementText.Add(sourceLineText);
        }

        protected void PushTabIndent()
        {
            m_tabCounter++;
        }
        protected void PopTabIndent()
        {
            if (m_tabCounter > 0)
                m_tabCounter--;
        }

        string getTabSpacing()
        {
            string tabSpacing = "";

            for (int i = 0; i < m_tabCounter; i++)
                tabSpacing += "\t";

            return tabSpacing;
        }

        #endregion

        /// <summary>
        /// Rebuilds from scratch on each call. The returned collection is the element's own buffer,
        /// so the next call clears it.
        /// </summary>
        public StringCollection GetElementText()
        {
            m_elementText.Clear();
            BuildElement();
            return m_elementText;
        }
    }
}
