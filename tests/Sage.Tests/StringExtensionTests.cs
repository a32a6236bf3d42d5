/*
 * Tests the string extension methods: passphrase-and-salt encryption, compression, and the F
 * formatter with its named property placeholders.
 */
using System;
using System.Security.Cryptography;
using NUnit.Framework;
using Sage.ExtensionMethods;

namespace Sage.Tests
{
  [TestFixture]
  public class StringExtensionTests
  {
    [Test]
    public void EncryptedTextDecryptsOnlyWithItsPassphrase()
    {
      // Non-ASCII text checks that the round trip keeps every character.
      var cipher = "Company 01 – Größe".Encrypt("passphrase", "saltsalt");

      Assert.AreNotEqual("Company 01 – Größe", cipher);
      Assert.AreEqual("Company 01 – Größe", cipher.Decrypt("passphrase", "saltsalt"));
      Assert.Throws<CryptographicException>(() => cipher.Decrypt("other", "saltsalt"));
      // An empty passphrase is refused with ArgumentNullException.
      Assert.Throws<ArgumentNullException>(() => "x".Encrypt("", "saltsalt"));
    }

    [Test]
    public void CompressedTextDecompressesToTheSameText()
    {
      // 200 repeats make the text redundant enough to shrink when compressed.
      var text = string.Concat(System.Linq.Enumerable.Repeat("Größe ≪1≫ ", 200));

      var compressed = text.Compress();

      Assert.Less(compressed.Length, text.Length);
      Assert.AreEqual(text, compressed.Decompress());
    }

    [Test]
    public void FormatPlacesNamedPropertiesOfItsParameters()
    {
      // Both the type-qualified name and the bare property name resolve on the Version argument,
      // and {0} takes its ToString, 2.5.
      Assert.AreEqual("Major 2, minor 5 of 2.5", "Major {«System.Version.Major»}, minor {«Minor»} of {0}".F(new Version(2, 5)));
    }
  }
}
