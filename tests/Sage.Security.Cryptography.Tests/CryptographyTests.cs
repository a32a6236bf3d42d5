/*
 * Checks two helpers. SensitiveStringBuilder.Build wraps text and gives it back, and
 * Hasher.ComputeHash with the default function returns the same hash for the same input and a
 * different one when the input changes.
 */
using NUnit.Framework;
using Sage.Security.Cryptography;

namespace Sage.Security.Cryptography.Tests
{
    [TestFixture]
    public class CryptographyTests
    {
        [Test]
        public void ASensitiveStringGivesBackItsTextAndNullStaysNull()
        {
            Assert.That(SensitiveStringBuilder.Build("p@ss word").GetValue(), Is.EqualTo("p@ss word"));
            Assert.That(SensitiveStringBuilder.Build(string.Empty).GetValue(), Is.EqualTo(string.Empty));
            // Null input gives no wrapper at all, rather than one holding null.
            Assert.That(SensitiveStringBuilder.Build(null), Is.Null);
        }

        [Test]
        public void TheDefaultHashIsTheSameForTheSameTextOnly()
        {
            // The connection files' key is derived from this hash, so writing and reading must agree.
            string first = Hasher.ComputeHash(default(Hasher.HashFunction), "yekcilbup");
            Assert.That(Hasher.ComputeHash(default(Hasher.HashFunction), "yekcilbup"), Is.EqualTo(first));
            // This input differs only in its last character, yet must hash differently.
            Assert.That(Hasher.ComputeHash(default(Hasher.HashFunction), "yekcilbuq"), Is.Not.EqualTo(first));
        }
    }
}
