/*
 * Renders a constructor: the access and name, the Parameters text, an optional base-constructor
 * call, and a body taken from its SourceBlock. The owning class is used only to check whether it
 * is nested, which deepens the indent of the base call.
 */
using System.Collections.Specialized;
using System.Text;

namespace Sage.CodeBuilder
{
    public class ConstructorElement : BaseSourceCodeElement
    {
        Parameters m_parameters = new Parameters();
        /// <summary>
        /// Arguments of the ": base(...)" call, written in insertion order and separated by commas
        /// without spaces.
        /// </summary>
        StringCollection m_baseParameterList = new StringCollection();
        SourceBlock m_sourceBlock = new SourceBlock();	
        ClassElement m_classElement;

        public ConstructorElement(string constructorName, AccessModifier protectionLevel, ClassElement classElement)
            : base(constructorName, protectionLevel)
        {
            m_classElement = classElement;
        }

        public void SetAccessModifier(AccessModifier accessModifier)
        {
            this.Access = accessModifier;
        }

        public Parameters Parameters
        {
            get { return m_parameters; }
        }
        public SourceBlock Block
        {
            get { return m_sourceBlock; }
        }


        public void AddDerivedBaseParameters(StringCollection parameterNames)
        {
            if (parameterNames == null)
                return;

            foreach (string parameterName in parameterNames)
                AddDerivedBaseParameter(parameterName);
        }
        public void AddDerivedBaseParameter(string parameterName)
        {
            m_baseParameterList.Add(parameterName);
        }


        protected override void BuildElement()
        {
            AddSourceFragment(this.Access.ToString().ToLower(), true);
            AddSourceFragment(" " + Name, false);
            AddSourceFragment(this.Parameters.Text);

            // Need to see if there are base constructor parameters
            if (m_baseParameterList != null && m_baseParameterList.Count > 0)
            {
                AddNewline();
                StringBuilder sb = new StringBuilder();

                // The base call goes on its own line, indented three tabs deeper than the current
                // depth, or four for a nested class. The same count is popped afterwards so later
                // lines return to the original depth; arguments "a" and "b" give ": base(a,b)".
                int tabIndent = 3;
                if (m_classElement.IsNestedClass)
                    tabIndent++;

                for (int i = 0; i < tabIndent; i++)
                    PushTabIndent();


                sb.Append(": base(");
                for (int i = 0; i < m_baseParameterList.Count; i++)
                {

                    sb.Append(m_baseParameterList[i]);
                    if (i + 1 < m_baseParameterList.Count)
                        sb.Append(",");
                }
                sb.Append(")");
                AddSourceFragment(sb.ToString(), true);

                for (int i = 0; i < tabIndent; i++)
                    PopTabIndent();
            }

            // A non-empty block is written between braces on separate lines, while an empty one
            // yields "{}" on the following line.
            if (this.Block.Text.Count > 0)
            {
                OpenCurlyBraces(true, true);
                AddSourceBlock(this.Block.Text);
                CloseCurlyBraces(false, false);
            }
            else
            {
                OpenCloseBraces(true, false);
            }

        }


    }
}
