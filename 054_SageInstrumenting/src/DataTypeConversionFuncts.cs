using System;
using System.Management;
using Sage.Diagnostics;

namespace Sage.Instrumenting
{
    /// <summary>
    /// This is a static class that contains related functions for determining
    /// C# Data Types from the WMI/Management Object data types.
    /// </summary>
    public class DataTypeConversionFuncts
    {
        /// <summary>
        /// Converts a WMI PropertyData object to a string of the data type.
        /// </summary>
        /// <param name="pd">A WMI management PropertyData object.</param>
        /// <returns>A string of the C# data type.</returns>
        public static string ConvertToString(PropertyData pd)
        {
            if (pd != null)
            {
                // A null PropertyData gives an empty string, not "object".
                return ConvertToString(pd.Type, pd.IsArray);
            }
            return string.Empty;
        }

        /// <summary>
        /// Converts the CimType enum value to a string value.
        /// </summary>
        /// <param name="cimType">The value to convert.</param>
        /// <param name="isArray"></param>
        /// <returns>A string of the C# data type.</returns>
        public static string ConvertToString(CimType cimType, bool isArray)
        {
            // Any CimType not listed here falls back to "object".
            string type = "object";
            switch (cimType)
            {
                case CimType.Boolean:
                    type = "bool";
                    break;
                case CimType.Char16:
                    type = "char";
                    break;
                case CimType.DateTime:
                    type = "System.DateTime";
                    break;
                case CimType.None:
                    // This name is the open generic type, so it can't be used as a field type or
                    // resolved by Type.GetType.
                    type = "System.Nullable";
                    break;
                case CimType.Object:
                    type = "object";
                    break;
                case CimType.Real32:
                    type = "float";
                    break;
                case CimType.Real64:
                    type = "double";
                    break;
                case CimType.Reference:
                    // A reference holds an object path string, so it maps to string.
                    type = "string";
                    break;
                case CimType.SInt16:
                    type = "short";
                    break;
                case CimType.SInt32:
                    type = "int";
                    break;
                case CimType.SInt64:
                    type = "long";
                    break;
                case CimType.SInt8:
                    type = "sbyte";
                    break;
                case CimType.String:
                    type = "string";
                    break;
                case CimType.UInt16:
                    type = "ushort";
                    break;
                case CimType.UInt32:
                    type = "uint";
                    break;
                case CimType.UInt64:
                    type = "ulong";
                    break;
                case CimType.UInt8:
                    type = "byte";
                    break;
            }

            if (isArray)
            {
                // For example, UInt16 with isArray true gives "ushort[]".
                type += "[]";
            }                

            return type;
        }

        /// <summary>
        /// Converts the CimType enum value to an actual C# Type object.
        /// </summary>
        /// <param name="cimType">The cim type to convert.</param>
        /// <param name="isArray"></param>
        /// <returns>A System.Type object.  If a conversion cannot be made it will 
        /// <para>return an object of type object.</para></returns>
        public static Type ConvertToType(CimType cimType, bool isArray)
        {
            string strTypeValue = ConvertToString(cimType, isArray);

            Type type = typeof(object);
            try
            {
                // Type.GetType only resolves full framework names, so C# keywords like "int" or
                // "bool" are mapped to those names first; "System.DateTime" resolves as is.
                type = Type.GetType(ToFrameworkName(strTypeValue)) ?? typeof(object);
            }
            catch (Exception e)
            {
                string msg = string.Format("There was an error converting Cim type {0}: {1}", cimType.ToString(), e.Message);
                ErrorTrace.WriteLine(null, msg);
            }
            return type;
        }

        private static string ToFrameworkName(string name)
        {
            bool isArray = name.EndsWith("[]");
            string baseName = isArray ? name.Substring(0, name.Length - 2) : name;
            switch (baseName)
            {
                case "bool": baseName = "System.Boolean"; break;
                case "char": baseName = "System.Char"; break;
                case "object": baseName = "System.Object"; break;
                case "float": baseName = "System.Single"; break;
                case "double": baseName = "System.Double"; break;
                case "string": baseName = "System.String"; break;
                case "short": baseName = "System.Int16"; break;
                case "int": baseName = "System.Int32"; break;
                case "long": baseName = "System.Int64"; break;
                case "sbyte": baseName = "System.SByte"; break;
                case "ushort": baseName = "System.UInt16"; break;
                case "uint": baseName = "System.UInt32"; break;
                case "ulong": baseName = "System.UInt64"; break;
                case "byte": baseName = "System.Byte"; break;
            }
            return isArray ? baseName + "[]" : baseName;
        }
    }
}
