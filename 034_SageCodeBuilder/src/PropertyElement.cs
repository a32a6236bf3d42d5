using System;

namespace Sage.CodeBuilder
{
    /// <summary>
    /// Encapsulates a C# property.  This class can be used to generate the property as well as access methods which
    /// import and export the values.
    /// </summary>
    public class PropertyElement : BaseSourceCodeElement
    {
        //Members
        /// <summary>
        /// If this property is for internal use, this member can be used to identify the 
        /// name of the private member.  This text is used whenever the property is utilized
        /// for emitting imports and exports.
        /// </summary>
        private string m_propertyFieldName;
        /// <summary>
        /// The data type of the property.
        /// </summary>
        private DataType m_propertyFieldDataType;
        /// <summary>
        /// Identifies the methods which are created for this property.
        /// </summary>
        private PropertyAccessorType m_propertyAccessor;
        /// <summary>
        /// Determines whether this property is overriding a property method by returning
        /// the C# keyword 'override' in the property signature.
        /// </summary>
        private Boolean m_isOverriding;
        /// <summary>
        /// Determines whether the C# keyword 'new' should be returned in the property signature.
        /// </summary>
        private Boolean m_requiresNewKeyword;

        /// <summary>
        /// Determines what should be put in the 'get' block of a property.
        /// </summary>
        private SourceBlock m_getterSourceBlock = new SourceBlock();

        /// <summary>
        /// Determines what should be put in the 'set' block of a property.
        /// </summary>
        private SourceBlock m_setterSourceBlock = new SourceBlock();

        /// <summary>
        /// Encapsulates a C# property.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <param name="accessModifier"></param>
        /// <param name="propertyFieldDataType"></param>
        public PropertyElement( string propertyName,
                                 AccessModifier accessModifier,
                                 DataType propertyFieldDataType )
            : base( propertyName,
                     accessModifier )
        {
            m_propertyFieldDataType = propertyFieldDataType;
        }

        /// <summary>
        /// Encapsulates a C# property where the property exposes the value of the internal field.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <param name="accessModifier">Property access modifier.</param>
        /// <param name="propertyFieldElement">The field whose value the property is exposing.</param>
        /// <param name="propertyAccessor">Specifies the property accessors that will be generated for this property.</param>
        public PropertyElement( string propertyName,
                                 AccessModifier accessModifier,
                                 FieldElement propertyFieldElement,
                                 PropertyAccessorType propertyAccessor )
            : this( propertyName,
                     accessModifier,
                     propertyFieldElement.Name,
                     propertyFieldElement.DataType,
                     propertyAccessor )
        {
        }

        /// <summary>
        /// Encapsulates a C# property where the property exposes the value of the internal field.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <param name="accessModifier">Property access modifier.</param>
        /// <param name="propertyFieldName">Field name whose value the property is exposing.</param>
        /// <param name="propertyFieldDataType"></param>
        /// <param name="propertyAccessor"></param>
        public PropertyElement( string propertyName,
                                 AccessModifier accessModifier,
                                 string propertyFieldName,
                                 DataType propertyFieldDataType,
                                 PropertyAccessorType propertyAccessor )
            : this( propertyName,
                     accessModifier,
                     propertyFieldName,
                     propertyFieldDataType,
                     propertyAccessor,
                     false )
        {
        }

        /// <summary>
        /// Encapsulates a C# property where the property exposes the value of the internal field.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <param name="accessModifier">Property access modifier.</param>
        /// <param name="propertyFieldName">Field name whose value the property is exposing.</param>
        /// <param name="propertyFieldDataType"></param>
        /// <param name="propertyAccessor"></param>
        /// <param name="isOverriding"></param>
        public PropertyElement( string propertyName,
                                 AccessModifier accessModifier,
                                 string propertyFieldName,
                                 DataType propertyFieldDataType,
                                 PropertyAccessorType propertyAccessor,
                                 Boolean isOverriding )
            : base( propertyName,
                     accessModifier )
        {
            m_propertyFieldName = propertyFieldName;
            m_propertyFieldDataType = propertyFieldDataType;
            m_propertyAccessor = propertyAccessor;
            m_isOverriding = isOverriding;
        }

        /// <summary>
        /// Append the keyword 'new' to the property signature.
        /// </summary>
        public void SetRequiresNewKeyword()
        {
            m_requiresNewKeyword = true;
        }
        /// <summary>
        /// Append the keyword 'override' to the property signature.
        /// </summary>
        /// <remarks>This can be used to override existing base property methods.</remarks>
        public void SetIsOverriding()
        {
            m_isOverriding = true;
        }

        /// <summary>
        /// Property get{} description
        /// </summary>
        public SourceBlock GetterBlock
        {
            get
            {
                return m_getterSourceBlock;
            }
            set
            {
                m_getterSourceBlock = value;
            }
        }
        /// <summary>
        /// Property set{} description
        /// </summary>
        public SourceBlock SetterBlock
        {
            get
            {
                return m_setterSourceBlock;
            }
            set
            {
                m_setterSourceBlock = value;
            }
        }

        /// <summary>
        /// The name of the property backing field.
        /// </summary>
        public string PropertyFieldName
        {
            get { return m_propertyFieldName; }
        }

        /// <summary>
        /// The accessors for this property
        /// </summary>
        public PropertyAccessorType PropertyAccessor
        {
            get
            {
                return m_propertyAccessor;
            }
        }

        /// <summary>
        /// Builds this object to the C# source element level.
        /// </summary>
        protected override void BuildElement()
        {
            // The access keyword comes from the enum name in lower case, for example Protected
            // gives "protected".
            AddSourceFragment( Access.ToString().ToLower(), true );

            // Override takes priority. When both flags are set, only " override" is emitted.
            if( m_isOverriding )
            {
                AddSourceFragment( " override", false );
            }

            else if( m_requiresNewKeyword )
            {
                AddSourceFragment( " new", false );
            }

            // The type text and the property name are joined with single spaces after any
            // modifier.
            AddSourceFragment( " " + m_propertyFieldDataType + " " + Name, false );

            OpenCurlyBraces( true, true );

            //Build the fields straight up if the user wishes to use this as an export to the field.
            if( string.IsNullOrEmpty( PropertyFieldName ) == false )
            {
                // This tracks whether a getter line was written, so that a newline separates it
                // from the setter.
                bool filledAlready = false;

                //Generate a get
                if( ( PropertyAccessor & PropertyAccessorType.Get ) == PropertyAccessorType.Get )
                {
                    // This path needs a non-empty backing field name. The getter and setter blocks
                    // are ignored here.
                    AddSourceLine( "get { return this." + PropertyFieldName + "; }", false );

                    filledAlready = true;
                }

                //Generate a set
                if( ( PropertyAccessor & PropertyAccessorType.Set ) == PropertyAccessorType.Set )
                {
                    if( filledAlready )
                    {
                        AddNewline();
                    }

                    // The setter assigns the backing field through "this." like the getter does.
                    AddSourceLine( "set { this." + PropertyFieldName + " = value; }", false );
                }

                // The closing arguments here differ from those in the block-based branch.
                CloseCurlyBraces( true, false );
            }
            else
            {
                // When there is no field name, the custom blocks are used. A null or empty block
                // is skipped, so a property with neither block gets an empty body.
                if( m_getterSourceBlock != null &&
                    m_getterSourceBlock.Count > 0 )
                {
                    // The getter block's text is added as given. The caller must supply the "get"
                    // keyword and braces inside the block.
                    AddSourceBlock( m_getterSourceBlock.Text );
                }

                if( m_setterSourceBlock != null &&
                    m_setterSourceBlock.Count > 0 )
                {
                    // The setter block is always emitted after the getter block.
                    AddSourceBlock( m_setterSourceBlock.Text );
                }

                CloseCurlyBraces( false, false );
            }
        }
    }
}
