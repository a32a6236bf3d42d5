/*
 * Encrypts the connection XML document to a binary file and decrypts it back through
 * CryptoXmlSerializer. Both directions call GetCryptoParameters, which derives the key and
 * initialization vector again each time from the executing assembly's public key token. A file can
 * therefore be read back only when the token and the algorithm value match those used to write it.
 */
using System;
using System.Text;
using System.Reflection;
using System.Security.Cryptography;
using System.Xml;
using Sage.LinkedSourceCodeFiles;

namespace Sage.DataMgmtCommon.Connection
{
    internal class ConnectionXmlSerializer
    {
        public static void EncryptXmlDocumentToBinaryFile(XmlDocument xmlDocument, string filePath)
        {
            byte[] key = null;
            byte[] initVector = null;
            GetCryptoParameters(out key, out initVector);

            // Math.Pow returns the double 2.0, which is cast to the enum value 2; the same
            // expression is used when decrypting.
            CryptoXmlSerializer.EncryptXmlDocumentToBinaryFile(xmlDocument, (CryptoAlgorithm)Math.Pow(2, 1), key, initVector, filePath);
        }

        public static XmlDocument DecryptBinaryFileToXmlDocument(string filePath)
        {
            byte[] key = null;
            byte[] initVector = null;
            GetCryptoParameters(out key, out initVector);

            return CryptoXmlSerializer.DecryptBinaryFileToXmlDocument(filePath, (CryptoAlgorithm)Math.Pow(2, 1), key, initVector);
        }

        /// <summary>
        /// y receives the key and z the initialization vector; both are set to null first, as out
        /// parameters must be assigned.
        /// </summary>
        private static void GetCryptoParameters(out byte[] y, out byte[] z)
        {
            y = null;
            z = null;

            //get the unique key token from the assembly which owns this class
            byte[] key = System.Reflection.Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();

            //set the password key
            string password = Sage.Security.Cryptography.Hasher.ComputeHash(default(Sage.Security.Cryptography.Hasher.HashFunction), Convolute(System.Text.ASCIIEncoding.ASCII.GetString(key)));
            // The password is the hash of the reversed token string, and the salt is the ASCII
            // bytes of that reversed string.
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, System.Text.ASCIIEncoding.ASCII.GetBytes(Convolute(System.Text.ASCIIEncoding.ASCII.GetString(key))));
            string PasswordHash = Convolute(System.Text.ASCIIEncoding.ASCII.GetString(new byte[] { 0x32, 0x43, 0x52 }));
            string SaltKey = Convolute(System.Text.ASCIIEncoding.ASCII.GetString(new byte[] { 0x31, 0x41, 0x48, 0x53 }));
            // 128 bits gives a 16-byte key, because 128 / 8 = 16.
            int VIKey = 128;

            // The key CryptDeriveKey gives (not supported under Mono): the first VIKey bits of the
            // SaltKey hash of the password.
            y = new byte[VIKey / 8];
            // The hash algorithm is created from the name held in SaltKey; the first 16 bytes of
            // the hash of the password's UTF-8 bytes become the key.
            Array.Copy(HashAlgorithm.Create(SaltKey).ComputeHash(Encoding.UTF8.GetBytes(password)), y, y.Length);
            // The initialization vector is the first 8 bytes produced by PasswordDeriveBytes from
            // the password and salt.
            z = pdb.GetBytes(8);
        }

        /// <summary>
        /// Reverses a string by recursion: for "abc" it returns Convolute("bc") + "a", which is
        /// ("c" + "b") + "a", giving "cba". Only inputs of at least one character reach the base
        /// case.
        /// </summary>
        private static string Convolute(string strValue)
        {

            //reached end of recursive call: last caharacter
            if (strValue.Length == 1)
            {
                return strValue;
            }
            else
            {
                //recursive call
                return Convolute(strValue.Substring(1)) + strValue.Substring(0, 1);
            }
        }
    }
}
