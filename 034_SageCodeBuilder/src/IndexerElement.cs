/*
 * Renders a read-only indexer whose get body comes from its SourceBlock. The element's name
 * becomes the index parameter name. Both types are turned into full type strings at construction,
 * taken either from a DataType or from a ClassElement's class type.
 */
namespace Sage.CodeBuilder
{
    public class IndexerElement : BaseSourceCodeElement
    {
        string m_indexerReturnType;
        string m_indexerDataType;
        SourceBlock m_sourceBlock = new SourceBlock();

        public IndexerElement(string indexerName, AccessModifier protectionLevel, DataType indexerReturnType, DataType indexerDataType)
            : base(indexerName, protectionLevel)
        {
            m_indexerReturnType = indexerReturnType.FullyDefinedType;
            m_indexerDataType = indexerDataType.FullyDefinedType;
        }

        public IndexerElement(string indexerName, AccessModifier protectionLevel, ClassElement indexerReturnType, DataType indexerDataType)
            : base(indexerName, protectionLevel)
        {
            m_indexerReturnType = indexerReturnType.ClassDataType.FullyDefinedType;
            m_indexerDataType = indexerDataType.FullyDefinedType;
        }

        public SourceBlock Block
        {
            get { return m_sourceBlock; }
        }

        protected override void BuildElement()
        {
            AddSourceFragment(Access.ToString().ToLower(), true);
            // Return type Foo, index type int and name i give "public Foo this[int i]".
            AddSourceFragment(" " + m_indexerReturnType + " this[" + m_indexerDataType + " " + Name + "]", false);
            // Two brace levels are opened and closed in matching pairs, so the indent depth ends
            // where it started.
            OpenCurlyBraces(true, true);
            AddSourceLine("get", false);
            OpenCurlyBraces(true, true);
            AddSourceBlock(this.Block.Text);
            this.CloseCurlyBraces(false, false);
            this.CloseCurlyBraces(true, false);
        }
    }
}
