/*
 * Renders a method: the access, an optional override or new modifier, the return type, name and
 * parameter text, and a braced body taken from its SourceBlock. When both flags are set, override
 * takes precedence and new is not written.
 */
namespace Sage.CodeBuilder
{
    /// <summary>
    /// Encapsulates method
    /// </summary>
    public class MethodElement : BaseSourceCodeElement
    {
        Parameters m_parameters = new Parameters();

        /// <summary>
        /// Defaults to void, but every constructor replaces it with the given return type.
        /// </summary>
        DataType m_returnType = DataType.VoidDataType;
        SourceBlock m_sourceBlock = new SourceBlock();
        bool m_isOverriding;
        bool m_requiresNewKeyword;

        public MethodElement(string methodName, AccessModifier protection, DataType returnType)
            : this(methodName, protection, returnType, false)
        {
        }

        /// <summary>
        /// will set the inheritance type as 'public override' instead of 'public'
        /// </summary>
        public MethodElement(string methodName, AccessModifier protection, DataType returnType, bool isOverriding)
            : base(methodName, protection)
        {
            m_returnType = returnType;
            m_isOverriding = isOverriding;
        }


        public void SetRequiresNewKeyword()
        {
            m_requiresNewKeyword = true;
        }

        public Parameters Parameters
        {
            get { return m_parameters; }
        }
        public DataType ReturnType
        {
            get { return m_returnType; }
        }

        public SourceBlock Block
        {
            get { return m_sourceBlock; }
        }

        protected override void BuildElement()
        {
            AddSourceFragment(Access.ToString().ToLower(), true);
            if (m_isOverriding)
                AddSourceFragment(" override", false);
            else if (m_requiresNewKeyword)
                AddSourceFragment(" new", false);
            AddSourceFragment(" " + ReturnType.FullyDefinedType + " " + Name, false);
            AddSourceFragment(this.Parameters.Text, false);
            OpenCurlyBraces(true, true);
            AddSourceBlock(Block.Text);
            // The closing brace gets a leading line break only when the body's last line lacks
            // one, so the brace always starts its own line. An empty body relies on the newline
            // that AddSourceBlock emits for an empty block.
            if (Block.Text.Count > 0)
            {
                if (!Block.Text[Block.Text.Count - 1].EndsWith(System.Environment.NewLine))
                    this.CloseCurlyBraces(true, false);
                else
                    this.CloseCurlyBraces(false, false);
            }
            else
                this.CloseCurlyBraces(false, false);
        }
    }
}
