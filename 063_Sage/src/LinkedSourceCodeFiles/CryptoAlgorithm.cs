/*
 * Symmetric ciphers that can be chosen for encryption, with None meaning no cipher.
 */
namespace Sage.LinkedSourceCodeFiles
{
	enum CryptoAlgorithm
	{
		None,
		DES,
		RC2,
		Rijndael,
		TripleDES,
	}
}
