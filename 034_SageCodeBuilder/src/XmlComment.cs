using System;
using System.Collections.Specialized;

namespace Sage.CodeBuilder
{
    /// <summary>
    /// Responsible for building XML source code comments.
    /// </summary>
    public class XmlComment
    {
        //Members
        /// <summary>
        /// A collection of comments which will be added to the <summery> XML comment
        /// </summary>
        private StringCollection m_summary = new StringCollection();
        /// <summary>
        /// A collection of comments which will be added to a <param> XML comment
        /// </summary>
        private StringCollection m_parameterNameList = new StringCollection();
        /// <summary>
        /// A collection of comments which will be added to a parameter description of <param> XML comments
        /// </summary>
        private StringCollection m_parameterDescList = new StringCollection();
        /// <summary>
        /// A list of C# exception types - empty by default
        /// </summary>
        private StringCollection m_exceptionTypes = new StringCollection();
        /// <summary>
        /// A list of examples the exception is thrown.
        /// </summary>
        private StringCollection m_exceptionComments = new StringCollection();
        /// <summary>
        /// Comments for a returns statement.
        /// </summary>
        private StringCollection m_returns = new StringCollection();

        /// <summary>
        /// Generates C# source comments utilizing the XML comment standard.
        /// </summary>
        public XmlComment()
        {

        }

        /// <summary>
        /// Clear all the comments.
        /// </summary>
        public void Clear()
        {
            // Names and descriptions are cleared together, and so are exception types and their
            // comments, so their indexes stay paired.
            m_summary.Clear();
            m_parameterNameList.Clear();
            m_parameterDescList.Clear();
            m_exceptionComments.Clear();
            m_exceptionTypes.Clear();
            m_returns.Clear();
        }

        /// <summary>
        /// Identifies that the comment has at least one line in any of the associated StringCollections.
        /// </summary>
        public bool HasComment
        {
            get
            {
                // The method reports true if any list is non-empty, even when there is no summary.
                return m_summary.Count > 0 ||
                    m_parameterNameList.Count > 0 ||
                    m_parameterDescList.Count > 0 ||
                    m_exceptionComments.Count > 0 ||
                    m_exceptionTypes.Count > 0 ||
                    m_returns.Count > 0;
            }
        }
        /// <summary>
        /// Add a parameterName/parameterDescription pair to this XML comment.
        /// This call is useful for adding <param name="parameterName>description</param> to the XML comment.
        /// </summary>
        /// <param name="parameterName">C# method parameter.</param>
        /// <param name="description">Text which describes the C# method parameter.</param>
        public void AddCommentParameter( string parameterName,
                                          string description )
        {
            // The name and description must be added together; Text pairs them by index.
            m_parameterNameList.Add( parameterName );
            m_parameterDescList.Add( description );
        }

        /// <summary>
        /// Add a text string to the XML comment summary.  
        /// This call is useful for adding <summary>summaryDescription</summery> to the XML comment.
        /// </summary>
        /// <param name="summaryLine">Text which is added to the summary.</param>
        public void AddSummaryLine( string summaryLine )
        {
            m_summary.Add( summaryLine );
        }

        /// <summary>
        /// Add an exception type/example text pair to the XML comment.  
        /// This call is useful for adding <exception class="exceptionType">location and circumstances</exception>" to the XML comment.
        /// </summary>
        /// <param name="exceptionType">Type of the exception.</param>
        /// <param name="exceptionComment">Example of where and when the exception will be thrown.</param>
        public void AddExceptionLine( string exceptionType,
                                       string exceptionComment )
        {
            // The type and its comment are stored as a pair, read back by matching index.
            m_exceptionTypes.Add( exceptionType );
            m_exceptionComments.Add( exceptionComment );
        }

        /// <summary>
        /// Add returned text that describes the returned value of an object.
        /// This call is useful for adding <returns>returnText</returns> to the XML comment.
        /// </summary>
        /// <param name="returnsLine">Text which describes the return.</param>
        public void AddReturnsLine( string returnsLine )
        {
            m_returns.Add( returnsLine );
        }

        /// <summary>
        /// Build the XML comment based on internal properties.
        /// </summary>
        internal StringCollection Text
        {
            get
            {
                StringCollection strCol = new StringCollection();

                //Build the summary
                if( m_summary.Count > 0 )
                {
                    strCol.Add( "/// <summary>" + System.Environment.NewLine );

                    foreach( string str in m_summary )
                    {
                        strCol.Add( "/// " + str + System.Environment.NewLine );
                    }

                    strCol.Add( "/// </summary>" + System.Environment.NewLine );
                }
                else
                {
                    strCol.Add( "/// <summary />" + System.Environment.NewLine );
                }

                //Build the parameters
                for( int i = 0; i < m_parameterNameList.Count; i++ )
                {
                    // Names and descriptions are inserted without XML escaping.
                    string paramStr = String.Format( "/// <param name=\"{0}\">{1}</param>", m_parameterNameList[i], m_parameterDescList[i] );

                    strCol.Add( paramStr + System.Environment.NewLine );
                }

                //Build the exceptions
                for( int i = 0; i < m_exceptionTypes.Count; i++ )
                {
                    string exStr = String.Format( "/// <exception cref=\"{0}\">{1}</exception>", m_exceptionTypes[i], m_exceptionComments[i] );

                    strCol.Add( exStr + System.Environment.NewLine );
                }

                //Build the return
                if( m_returns.Count > 0 )
                {
                    //Build the return description
                    if( m_returns.Count == 1 )
                    {
                        string str = String.Format( "/// <returns>{0}</returns>", m_returns[0] );

                        strCol.Add( str + System.Environment.NewLine );

                    }

                    //Build the return description
                    else
                    {
                        strCol.Add( "/// <returns>" + System.Environment.NewLine );

                        for( int i = 0; i < m_returns.Count; i++ )
                        {
                            string str = String.Format( "/// {0}", m_returns[i] );

                            strCol.Add( str + System.Environment.NewLine );
                        }

                        strCol.Add( "/// </returns>" + System.Environment.NewLine );
                    }
                }

                return strCol;
            }
        }
    }
}
