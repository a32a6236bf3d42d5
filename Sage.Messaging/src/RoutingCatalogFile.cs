using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Sage.Messaging
{
	/// <summary>
	/// The encrypted routing catalog file (*.dat): the catalog XML in UTF-8, encrypted with RC2
	/// under the 8-byte key that the reader is given, which also serves as the initialization
	/// vector. (DES would refuse the service host's placeholder key as a weak key.)
	/// </summary>
	internal static class RoutingCatalogFile
	{
		public static string Read(string path, byte[] key)
		{
			using (SymmetricAlgorithm algorithm = new RC2CryptoServiceProvider())
			using (ICryptoTransform decryptor = algorithm.CreateDecryptor(key, key))
			using (Stream file = File.OpenRead(path))
			using (CryptoStream stream = new CryptoStream(file, decryptor, CryptoStreamMode.Read))
			using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
			{
				return reader.ReadToEnd();
			}
		}

		public static void Write(string path, byte[] key, string xml)
		{
			using (SymmetricAlgorithm algorithm = new RC2CryptoServiceProvider())
			using (ICryptoTransform encryptor = algorithm.CreateEncryptor(key, key))
			using (Stream file = File.Create(path))
			using (CryptoStream stream = new CryptoStream(file, encryptor, CryptoStreamMode.Write))
			{
				byte[] bytes = Encoding.UTF8.GetBytes(xml);
				stream.Write(bytes, 0, bytes.Length);
			}
		}
	}
}
