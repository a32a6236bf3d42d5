using System;
using System.Collections.Specialized;

namespace Sage.CodeBuilder
{
    /// <summary>
    /// Identifies a block of C# source code.  Use this object to generate statements, methods, etc.
    /// </summary>
    public class SourceBlock
    {
        /// <summary>
        /// internal member which maintains the source lines
        /// </summary>
        private StringCollection m_sourceBlock = new StringCollection();
        /// <summary>
        /// Maintains tab indenting for source code
        /// </summary>
        private int m_tabCounter;

        public SourceBlock()
        {

        }

        /// <summary>
        /// Returns the number of lines in this block of code.
        /// </summary>
        public int Count
        {
            get { return m_sourceBlock.Count; }
        }

        /// <summary>
        /// Adds a C# expression to the block.  new line expressions are added by default.
        /// </summary>
        /// <param name="expression"></param>
        public void AddSourceExpressionLine( string expression )
        {
            AddSourceExpressionLine( expression, true );
        }

        /// <summary>
        /// Adds a C# expression to the block.
        /// </summary>
        /// <param name="expression"></param>
        public void AddSourceExpressionLine( string expression, Boolean addNewLine )
        {
            // Null or empty expressions are dropped, and no newline is added for them.
            if( string.IsNullOrEmpty( expression ) ) return;

            //Build the tab indenting
            string spc = "";

            // Each current indent level adds one tab before the expression.
            for( int i = 0; i < m_tabCounter; i++ )
            {
                spc += "\t";
            }

            spc += expression;

            //Add it the the string collection
            m_sourceBlock.Add( spc );

            //Add a new line
            if( addNewLine ) AddNewline();
        }

        /// <summary>
        /// Adds a newline
        /// </summary>
        public void AddNewline()
        {
            m_sourceBlock.Add( System.Environment.NewLine );
        }

        /// <summary>
        /// Increment the indenting counter by one level.
        /// </summary>
        public void PushTabIndent()
        {
            m_tabCounter++;
        }

        /// <summary>
        /// Decrement the indenting counter by one level.
        /// </summary>
        public void PopTabIndent()
        {
            // The indent never goes below zero, so extra pops have no effect.
            if( m_tabCounter > 0 )
            {
                m_tabCounter--;
            }
        }

        /// <summary>
        /// Open a curly brace in the source code, indent the counter and force a new line.
        /// </summary>
        public void OpenCurlyBraces()
        {
            // The brace goes on its own line at column zero; it is not indented by the tab
            // counter.
            AddNewline();

            m_sourceBlock.Add( "{" );

            AddNewline();

            // The indent is raised only after the brace, so the lines inside the block are
            // indented one level deeper.
            PushTabIndent();
        }

        /// <summary>
        /// Close a curly brace in the source code and then decrement the indenting counter.
        /// </summary>
        public void CloseCurlyBraces()
        {
            CloseCurlyBraces( false );
        }

        /// <summary>
        /// Close a curly brace in the source code and then decrement the indenting counter.  
        /// </summary>
        /// <param name="addSemiColon"></param>
        public void CloseCurlyBraces( bool addSemiColon )
        {
            // The closing brace always goes on its own line. The indent is lowered only after the
            // brace is written.
            AddNewline();

            if( addSemiColon == true )
            {
                m_sourceBlock.Add( "};" );
            }
            else
            {
                m_sourceBlock.Add( "}" );
            }

            AddNewline();

            PopTabIndent();
        }

        /// <summary>
        /// Returns all the lines in this object.
        /// </summary>
        public StringCollection Text
        {
            get
            {
                //If there are items then add a trailing return.
                if( m_sourceBlock.Count > 0 )
                {
                    // Reading Text can append a newline to the stored block itself, so this getter
                    // changes the block.
                    if( ( m_sourceBlock[m_sourceBlock.Count - 1] != System.Environment.NewLine ) ||
                        ( m_sourceBlock[m_sourceBlock.Count - 1].EndsWith( System.Environment.NewLine ) == false ) )
                    {
                        m_sourceBlock.Add( System.Environment.NewLine );
                    }
                }

                // The internal collection is returned directly, so edits made by the caller change
                // this block.
                return m_sourceBlock;
            }
        }
    }
}
