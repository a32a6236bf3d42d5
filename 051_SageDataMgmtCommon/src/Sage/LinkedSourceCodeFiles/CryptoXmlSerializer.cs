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
            using (SymmetricAlgorithm crypto = CreateAlgorithm(algorithm))
            using (FileStream file = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            using (CryptoStream stream = new CryptoStream(file, crypto.CreateEncryptor(key, initVector), CryptoStreamMode.Write))
            {
                xmlDocument.Save(stream);
            }
        }

        public static XmlDocument DecryptBinaryFileToXmlDocument(string filePath, CryptoAlgorithm algorithm, byte[] key, byte[] initVector)
        {
            XmlDocument xmlDocument = new XmlDocument();
            using (SymmetricAlgorithm crypto = CreateAlgorithm(algorithm))
            using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            using (CryptoStream stream = new CryptoStream(file, crypto.CreateDecryptor(key, initVector), CryptoStreamMode.Read))
            {
                xmlDocument.Load(stream);
            }
            return xmlDocument;
        }

        private static SymmetricAlgorithm CreateAlgorithm(CryptoAlgorithm algorithm)
        {
            string name = (string)typeof(CryptoAlgorithmName).GetProperty(algorithm.ToString()).GetValue(null, null);
            SymmetricAlgorithm crypto = SymmetricAlgorithm.Create(name);
            if (crypto == null)
            {
                throw new CryptographicException(algorithm.ToString());
            }
            return crypto;
        }
    }
}
