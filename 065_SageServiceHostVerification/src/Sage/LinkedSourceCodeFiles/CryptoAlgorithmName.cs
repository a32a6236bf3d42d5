/*
 * Returns symmetric algorithm names taken from the framework type names, for example "DES" from
 * typeof(DES).Name; None is the empty string.
 */
using System.Security.Cryptography;

namespace Sage.LinkedSourceCodeFiles
{
#pragma warning disable S3059
#pragma warning disable S3220
#pragma warning disable S3264
    internal static class CryptoAlgorithmName
    {
        public static string None => string.Empty;
        public static string DES => typeof(DES).Name;

        public static string RC2 => typeof(RC2).Name;

        public static string Rijndael => typeof(Rijndael).Name;

        public static string TripleDES => typeof(TripleDES).Name;

    }
}
