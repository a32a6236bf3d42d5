using System;

namespace Sage.CodeBuilder
{
    /// <summary>
    /// The type of a field, property, parameter or return value, held as its C# source text.
    /// </summary>
    public class DataType
    {
        string m_fullyDefinedType;

        public DataType(string fullyDefinedType)
        {
            m_fullyDefinedType = fullyDefinedType;
        }

        public DataType(Type type)
            : this(type.FullName)
        {
        }

        public static DataType VoidDataType
        {
            get { return new DataType("void"); }
        }

        public static DataType StringDataType
        {
            get { return new DataType(typeof(string)); }
        }

        /// <summary>
        /// The type as written in the source, for example "System.String".
        /// </summary>
        public string FullyDefinedType
        {
            get { return m_fullyDefinedType; }
        }

        public override string ToString()
        {
            return m_fullyDefinedType;
        }
    }
}
