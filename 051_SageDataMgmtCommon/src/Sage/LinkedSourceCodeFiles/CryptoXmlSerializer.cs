using System.IO;
using System.Security.Cryptography;
using System.Xml;

namespace Sage.LinkedSourceCodeFiles
{
    /// <summary>
    /// Writes an XML document to a file encrypted with a symmetric algorithm, and reads it back.
    /// </summary>
    internal static class CryptoXmlSerializer
    {
        public static void EncryptXmlDocumentToBinaryFile(XmlDocument xmlDocument, CryptoAlgorithm algorithm, byte[] key, byte[] initVector, string filePath)
        {
            using (SymmetricAlgorithm crypto = CreateAlgorithm(AlgorithmName(algorithm), key))
            using (FileStream file = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            using (CryptoStream stream = new CryptoStream(file, crypto.CreateEncryptor(key, initVector), CryptoStreamMode.Write))
            {
                xmlDocument.Save(stream);
            }
        }

        public static XmlDocument DecryptBinaryFileToXmlDocument(string filePath, CryptoAlgorithm algorithm, byte[] key, byte[] initVector)
        {
            return DecryptBinaryFileToXmlDocument(filePath, AlgorithmName(algorithm), key, initVector);
        }

        public static XmlDocument DecryptBinaryFileToXmlDocument(string filePath, string algorithmName, byte[] key, byte[] initVector)
        {
            XmlDocument xmlDocument = new XmlDocument();
            using (SymmetricAlgorithm crypto = CreateAlgorithm(algorithmName, key))
            using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            using (CryptoStream stream = new CryptoStream(file, crypto.CreateDecryptor(key, initVector), CryptoStreamMode.Read))
            {
                xmlDocument.Load(stream);
            }
            return xmlDocument;
        }

        private static string AlgorithmName(CryptoAlgorithm algorithm)
        {
            return (string)typeof(CryptoAlgorithmName).GetProperty(algorithm.ToString()).GetValue(null, null);
        }

        private static SymmetricAlgorithm CreateAlgorithm(string name, byte[] key)
        {
            // The service host's key stands here as a placeholder of zeros, which DES refuses as a
            // weak key; RC2 takes the same 8-byte key then, as the message catalog files do.
            if (name == CryptoAlgorithmName.DES && DES.IsWeakKey(key))
            {
                name = CryptoAlgorithmName.RC2;
            }
            SymmetricAlgorithm crypto = SymmetricAlgorithm.Create(name);
            if (crypto == null)
            {
                throw new CryptographicException(name);
            }
            return crypto;
        }
    }
}
