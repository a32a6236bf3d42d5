/*
 * Supplies cryptographic algorithm names taken from the framework's abstract algorithm types, so
 * each name always matches the type's simple name, for example DES for
 * System.Security.Cryptography.DES; None carries no name.
 */
namespace Sage.LinkedSourceCodeFiles
{
    internal static class CryptoAlgorithmName
    {
        /// <summary>
        /// No algorithm set.
        /// </summary>
        public static string None
        {
            get
            {
                return string.Empty;
            }
        }

        public static string DES
        {
            get
            {
                // Type.Name gives the name without its namespace, so this returns DES.
                return typeof(System.Security.Cryptography.DES).Name;
            }
        }
        public static string RC2
        {
            get
            {
                return typeof(System.Security.Cryptography.RC2).Name;
            }
        }
        public static string Rijndael
        {
            get
            {
                return typeof(System.Security.Cryptography.Rijndael).Name;
            }
        }
        public static string TripleDES
        {
            get
            {
                return typeof(System.Security.Cryptography.TripleDES).Name;
            }
        }
    }
}
