using System;
using System.Collections.Specialized;

namespace Sage.CodeBuilder
{
    /// <summary>
    /// NamespaceUnit is a way to generate a namespace which contains <see cref="ClassElement"/>(s).
    /// </summary>
    public class NamespaceUnit
    {
        /// <summary>
        /// The name of this namespace
        /// </summary>
        private string m_namespaceName;
        /// <summary>
        /// List of using statement for the namespace
        /// </summary>
        private StringCollection m_usingStatements = new StringCollection();
        /// <summary>
        /// The classes in this namespace
        /// </summary>
        private SourceCodeElementCollection<ClassElement> m_classes = new SourceCodeElementCollection<ClassElement>();

        /// <summary>
        /// Create a NamespaceElement which maintains class elements within a given namespace.
        /// </summary>
        /// <param name="namespaceName"></param>
        public NamespaceUnit( string namespaceName )
        {
            // The name is stored as given; no check is made for null or empty, and BuildUnit
            // writes it verbatim after "namespace ".
            m_namespaceName = namespaceName;
        }

        /// <summary>
        /// Generates a collection of <see cref="ClassElement" />
        /// </summary>
        public SourceCodeElementCollection<ClassElement> Classes
        {
            // The live collection is returned, so callers can add or remove classes directly. Its
            // Add ignores an element that is already present.
            get { return m_classes; }
        }

        /// <summary>
        /// Create a new <see cref="ClassElement" />
        /// </summary>
        /// <param name="accessModifier"></param>
        /// <param name="className"></param>
        /// <returns></returns>
        public ClassElement CreateClass( AccessModifier accessModifier,
                                          string className )
        {
            // The class is constructed with a reference back to this unit before it is registered
            // here.
            ClassElement classElement = new ClassElement( this, accessModifier, className );

            // If the element is already in the collection, Add returns without adding it a second
            // time.
            m_classes.Add( classElement );

            return classElement;

        }

        /// <summary>
        /// Create a new <see cref="ClassElement" />.  This call is used to create a nested class inside
        /// an existing class.
        /// </summary>
        /// <param name="accessModifier"></param>
        /// <param name="className"></param>
        /// <param name="parentNestedClass"> </param>
        /// <returns></returns>
        public ClassElement CreateClass( AccessModifier accessModifier,
                                          string className,
                                          ClassElement parentNestedClass )
        {
            // A nested class is still added to this unit's flat class list. The parent is only
            // passed to the ClassElement constructor.
            ClassElement classElement = new ClassElement( this, accessModifier, className, parentNestedClass );

            m_classes.Add( classElement );

            return classElement;

        }

        /// <summary>
        /// Create a new <see cref="ClassElement" /> with a base class.
        /// </summary>
        /// <param name="accessModifier"></param>
        /// <param name="className"></param>
        /// <param name="baseParameterList"></param>
        /// <returns></returns>
        public ClassElement CreateClass( AccessModifier accessModifier,
                                          string className,
                                          StringCollection baseParameterList )
        {
            // The base parameter list goes to the ClassElement constructor unchanged.
            ClassElement classElement = new ClassElement( this, accessModifier, className, baseParameterList );

            m_classes.Add( classElement );

            return classElement;
        }

        /// <summary>
        /// Create a new <see cref="ClassElement" />.  This call is used to create a nested class inside
        /// an existing class.  
        /// </summary>
        /// <param name="accessModifier"></param> 
        /// <param name="className"></param> 
        /// <param name="baseParameterList"></param> 
        /// <param name="parentNestedClass"> </param>
        /// <returns></returns>
        public ClassElement CreateClass( AccessModifier accessModifier,
                                          string className,
                                          StringCollection baseParameterList,
                                          ClassElement parentNestedClass )
        {
            // This overload combines the base-list form and the nested form, and registers the
            // class the same way.
            ClassElement classElement = new ClassElement( this, accessModifier, className, baseParameterList, parentNestedClass );

            m_classes.Add( classElement );

            return classElement;
        }


        /// <summary>
        /// Returns the namespace for this object.
        /// </summary>
        public string Namespace
        {
            get { return m_namespaceName; }
        }

        /// <summary>
        /// Some basic using statements.
        /// </summary>
        public void AddStandardUsingStatements()
        {
            // Both strings already have the prefix and semicolon, so AddUsingStatement stores them
            // exactly as written.
            AddUsingStatement( "using System;" );
            AddUsingStatement( "using System.Collections.Generic;" );
        }

        /// <summary>
        /// Add a using statement to this namespace.
        /// </summary>
        /// <param name="usingStatement"></param>
        public void AddUsingStatement( string usingStatement )
        {
            // Null or empty input is ignored rather than turned into a bare "using ;".
            if( string.IsNullOrEmpty( usingStatement ) == true ) return;

            //Place the using statement if it's not there
            if( usingStatement.StartsWith( "using" ) == false )
            {
                // The prefix is added only when the text does not already start with "using". For
                // example, "System.Linq" becomes "using System.Linq;".
                usingStatement = "using " + usingStatement;
            }

            //Append a ';' if it's not there.
            if( !usingStatement.EndsWith( ";" ) )
            {
                // The semicolon is appended after the prefix step, so both normalisations apply to
                // the same string.
                usingStatement += ";";
            }

            // Duplicates are detected on the normalised text. "System" and "using System;"
            // therefore collapse to a single entry.
            if( m_usingStatements.Contains( usingStatement ) == false )
            {
                m_usingStatements.Add( usingStatement );
            }
        }


        /// <summary>
        /// Write this object to the system console.
        /// </summary>
        public void Dump()
        {
            // Console.Write is used, not WriteLine, because every line from BuildUnit already
            // carries its own newline.
            string[] sourceText = BuildUnit();

            if( sourceText != null )
            {
                foreach( string line in sourceText )
                {
                    System.Console.Write( line );
                }
            }

        }

        /// <summary>
        /// Build this unit
        /// </summary>
        /// <returns></returns>
        public string[] BuildUnit()
        {
            // Lines are collected in output order: using lines, one blank line, the namespace
            // header, the classes, then the closing brace.
            StringCollection source = new StringCollection();

            //Push the using statements first.
            foreach( string str in m_usingStatements )
            {
                source.Add( str + System.Environment.NewLine );
            }

            // The blank separator is emitted even when there are no using statements.
            source.Add( System.Environment.NewLine );

            source.Add( "namespace " + m_namespaceName + System.Environment.NewLine );
            source.Add( "{" + System.Environment.NewLine );

            // Classes are written in the order they were added, each prefixed with one tab.
            for( int i = 0; i < this.Classes.Count; i++ )
            {
                foreach( string str in Classes[i].GetElementText() )
                {
                    // Only the start of each fragment gets a tab, so a fragment that contains
                    // several lines is indented on its first line only.
                    source.Add( "\t" + str );
                }

                //Add a blank line when necessary
                if( i + 1 < this.Classes.Count )
                {
                    // Two newlines are added only between classes, never after the last one.
                    source.Add( System.Environment.NewLine );
                    source.Add( System.Environment.NewLine );
                }
            }


            // The leading newline ends the last class text before the closing namespace brace.
            source.Add( System.Environment.NewLine + "}" + System.Environment.NewLine );

            string[] unitText = new string[source.Count];

            // The result is copied to an array, so later changes to the unit do not affect a
            // returned result.
            source.CopyTo( unitText, 0 );

            return unitText;
        }

    }

    /// <summary>
    /// Encapsulates a collection of name/type of parameters.  This object is 
    /// useful for generating method declarations and calls to those methods.  
    /// </summary>
    public class Parameters
    {
        //Collections
        /// <summary>
        /// A list of parameter names
        /// </summary>
        private StringCollection m_paramNames = new StringCollection();

        /// <summary>
        /// A list of data type
        /// </summary>
        private StringCollection m_paramDataTypes = new StringCollection();

        public Parameters()
        {

        }

        /// <summary>
        /// Has at least one parameter.
        /// </summary>
        public bool HasParameter
        {
            get
            {
                // The names list is used as the count; the Add overloads keep both lists the same
                // length.
                return m_paramNames.Count > 0;
            }
        }


        /// <summary>
        /// Add to the internal collection of parameters.
        /// </summary>
        /// <param name="classElement"></param>
        /// <param name="parameterName"></param>
        public void Add( ClassElement classElement,
                           string parameterName )
        {
            //Add the parameter specifics
            m_paramDataTypes.Add( classElement.ClassDataType.FullyDefinedType );
            // The type is added before the name. Both lists must grow together, because Text and
            // the getters pair them by index.
            m_paramNames.Add( parameterName );
        }

        /// <summary>
        /// Add to the internal collection of parameters.
        /// </summary>
        /// <param name="fieldElement"></param>
        /// <param name="parameterName"></param>
        public void Add( FieldElement fieldElement,
                           string parameterName )
        {
            //Add the parameter specifics
            m_paramDataTypes.Add( fieldElement.DataType.FullyDefinedType );
            // Only the fully defined type text is stored, not the field element itself.
            m_paramNames.Add( parameterName );
        }

        /// <summary>
        /// Add to the internal collection of parameters.
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="parameterName"></param>
        public void Add( DataType dataType,
                           string parameterName )
        {
            //Add the parameter specifics
            m_paramDataTypes.Add( dataType.FullyDefinedType );
            // Only the type text is kept; GetParamDataType rebuilds a new DataType from it later.
            m_paramNames.Add( parameterName );
        }

        /// <summary>
        /// Add a list of parameters to this object.
        /// </summary>
        /// <param name="parameters"></param>
        public void AddRange( Parameters parameters )
        {
            // Each entry is copied by value through a rebuilt DataType, so the source Parameters
            // object is not shared.
            for( int i = 0; i < parameters.Count; i++ )
            {
                Add( parameters.GetParamDataType( i ),
                      parameters.GetParamName( i ) );
            }
        }

        /// <summary>
        /// Returns the number of parameters
        /// </summary>
        public int Count
        {
            get { return m_paramNames.Count; }
        }

        public string this[int index]
        {
            get
            {
                // Returns the parameter name, not the type, and gives null past the end.
                return GetParamName( index );
            }
        }

        /// <summary>
        /// Retrieve the parameter name given an index.  Returns null if the index is past 
        /// the end.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        internal string GetParamName( int index )
        {
            // Only the upper bound is checked. A negative index is passed on to the collection.
            if( index < m_paramNames.Count )
            {
                return m_paramNames[index];
            }
            else return null;
        }

        /// <summary>
        /// Retrieve the parameter data type given an index.  Returns null if the index is past 
        /// the end.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        internal DataType GetParamDataType( int index )
        {
            if( index < m_paramDataTypes.Count )
            {
                // A new DataType is built from the stored text on every call.
                return new DataType( m_paramDataTypes[index] );
            }
            else return null;
        }

        /// <summary>
        /// Writes the parameter(s) as a string of text.
        /// </summary>
        public string Text
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                // With no parameters, Text produces "()".
                sb.Append( "(" );

                // For example, types int and string with names a and b give "(int a, string b)".
                for( int i = 0; i < m_paramDataTypes.Count; i++ )
                {
                    sb.Append( m_paramDataTypes[i] );
                    sb.Append( " " + m_paramNames[i] );

                    // A comma is added only between entries, so there is no trailing separator.
                    if( i + 1 < m_paramNames.Count )
                    {
                        sb.Append( ", " );
                    }
                }

                sb.Append( ")" );

                return sb.ToString();
            }

        }

        public override string ToString()
        {
            return Text;
        }
    }

}
