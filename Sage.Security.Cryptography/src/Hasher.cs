using System.Security.Cryptography;
using System.Text;

namespace Sage.Security.Cryptography
{
    /// <summary>
    /// Hashes text, e.g. into the password from which the connection files' key is derived.
    /// </summary>
    public static class Hasher
    {
        /// <summary>The hash algorithms; the first is the default.</summary>
        public enum HashFunction
        {
            SHA1
        }

        /// <summary>
        /// The Base64 text of the hash of the text's UTF-8 bytes. The same text always gives the
        /// same hash.
        /// </summary>
        public static string ComputeHash(HashFunction function, string text)
        {
            using (HashAlgorithm algorithm = HashAlgorithm.Create(function.ToString()))
            {
                return System.Convert.ToBase64String(algorithm.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }
    }
}
