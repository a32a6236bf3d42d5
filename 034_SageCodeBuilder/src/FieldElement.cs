/*
 * Renders a field declaration with an optional const modifier and an optional initializer. The
 * initializer is either a new instance of the field's own type or a caller-supplied expression,
 * never both.
 */
namespace Sage.CodeBuilder
{
    public class FieldElement : BaseSourceCodeElement
    {
        DataType m_dataType;
        /// <summary>
        /// When true, the field is initialized with a parameterless new expression, and
        /// SetAssignmentExpression throws InvalidOperationException.
        /// </summary>
        bool m_createNewInstance;
        string m_assignmentExpression;
        bool m_isConstant;

        public FieldElement(string fieldName, AccessModifier protectionLevel, DataType fieldDataType)
            : this(fieldName, protectionLevel, fieldDataType, false)
        {
        }

        public FieldElement(string fieldName, AccessModifier protectionLevel, DataType fieldDataType, bool createNewInstance)
            : base(fieldName, protectionLevel)
        {
            m_dataType = fieldDataType;
            m_createNewInstance = createNewInstance;
        }

        public DataType DataType
        {
            get { return m_dataType; }
        }

        public void SetConstant()
        {
            m_isConstant = true;
        }

        public void SetAssignmentExpression(string assignmentExpression)
        {
            if (m_createNewInstance)
                throw new System.InvalidOperationException("An assignment cannot be made because the field is intended to be new'd.");

            m_assignmentExpression = assignmentExpression;
        }

        protected override void BuildElement()
        {
            string constant = " ";
            if (m_isConstant)
                constant = " const ";

            string fieldDeclaration =  Access.ToString().ToLower() + constant + 
                                       DataType.FullyDefinedType + " " + 
                                       Name;
            
            // A new-instance flag wins over any expression. A private int field named count, made
            // constant with expression "5", renders as "private const int count = 5;".
            if(m_createNewInstance)
                fieldDeclaration += " = new " + DataType.FullyDefinedType + "()";
            else if(!string.IsNullOrEmpty(m_assignmentExpression))
                fieldDeclaration += " = " + m_assignmentExpression;

            fieldDeclaration += ";";

            AddSourceLine(fieldDeclaration, false);
        }

    }
}
