using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;
using System.IO.Compression;

namespace Sage.ExtensionMethods
{
    /// <summary>
    /// Extension helpers for formatting, file-name cleanup, encryption, compression and hashing of
    /// strings, plus size and plural formatting of numbers.
    /// </summary>
    public static class System_String
    {
        /// <summary>
        /// Left aligns a string by truncation and w ith padding.
        /// </summary>
        /// <param name="s">The string to align.</param>
        /// <param name="width">How many characters to pad right.</param>
        /// <returns>A modified string.</returns>
        public static String LeftAlign(this String s, Int32 width)
        {
            // Cuts to width, then pads with spaces: "abcdef".LeftAlign(4) gives "abcd" and
            // "ab".LeftAlign(4) gives "ab  ". A null string or negative width throws.
            return s
                .Substring(0, Math.Min(width, s.Length))
                .PadRight(width);
        }

        /// <summary>
        /// Format a string as a C# statement using invariant culture.
        /// </summary>
        /// <param name="format">An expanded string that will be formatted.</param>
        /// <param name="parameters">Parameters used for formatting.</param>
        /// <returns>A string containing a C# statement.</returns>
        public static String CodeFormat(this String format, params Object[] parameters)
        {
            // Invariant culture keeps generated text identical on every machine, so 1.5 never
            // renders as "1,5".
            return String.Format(CultureInfo.InvariantCulture, format, parameters);
        }

        /// <summary>
        /// Format true localized user messages based on invariant applications or coding.
        /// </summary>
        /// <param name="format">Coded format of string to push through localized formatting.</param>
        /// <param name="parameters">Parameters used for formatting.</param>
        /// <returns>A string containing a C# statement.</returns>
        public static String F(this String format, params Object[] parameters)
        {
            // Placeholders of the form «Namespace.Type.Property» name a property of one of the
            // parameters. Each is replaced with the next free argument index, and that property's
            // value is appended to the argument list.
            var useFormat = format;
            var list = parameters.ToList();

            // This is a hack to allow properties to be passed to format positions
            // instead of giving arbitrary ordering, people can say where the value should come form
            if (useFormat.Contains("«") || useFormat.Contains("»")) {
                foreach (var parameter in parameters) {
                    var type = parameter.GetType();

                    foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public |
                        BindingFlags.NonPublic | BindingFlags.Static)) {
                        var thingToReplace = String.Format("«{0}.{1}.{2}»", type.Namespace, type.Name,
                            property.Name);

                        // Each pass drops the leading dotted segment, so for a type Bar in
                        // namespace Sys, "«Sys.Bar.Name»", "«Bar.Name»" and "«Name»" are all
                        // matched. With one parameter, "«Name» {0}" becomes "{1} {0}".
                        while (true) {
                            if (useFormat.Contains(thingToReplace)) {
                                // Replace swaps every occurrence of this form at once, so repeated
                                // uses of the same placeholder share one index.
                                useFormat = useFormat.Replace(thingToReplace,
                                    list.Count().ToString());
                                list.Add(property.GetMethod.Invoke(parameter, null));
                            }

                            if (!thingToReplace.Contains(".")) {
                                break;
                            }

                            thingToReplace = "«" + thingToReplace.Substring(thingToReplace.IndexOf(".") + 1);
                        }

                        // Once no « or » remains, the remaining properties of this parameter are
                        // not scanned.
                        if (!useFormat.Contains("«") && !useFormat.Contains("»")) {
                            break;
                        }
                    }
                }
            }

            // "‴" turns into a literal double quote only after placeholder substitution.
            // Formatting uses the current UI culture, unlike CodeFormat.
            return String.Format(CultureInfo.CurrentUICulture, useFormat.Replace(
                "‴", "\""), list.ToArray());
        }

        /// <summary>
        /// Clean replaces invalid file system characters with uncommon utf8 printable chars.
        /// </summary>
        /// <param name="input">The input string that needs to be file system normalized.</param>
        /// <returns>A file system normalized string.</returns>
        public static String FileSystemClean(this String input)
        {
            // Both the invalid file-name set and the invalid path set are mapped. Every
            // replacement is a single UTF-16 character, so the output length equals the input
            // length.
            var output = input;

            foreach (var c in Path.GetInvalidFileNameChars()) {
                output = output.Replace(c, GetReplacementCharacter(c));
            }

            foreach (var c in Path.GetInvalidPathChars()) {
                output = output.Replace(c, GetReplacementCharacter(c));
            }

            return output;
        }

        /// <summary>
        /// Make unique won't guarantee the uniqueness of an input string, but will be very likely to make one.
        /// </summary>
        /// <param name="input">The input string that needs to be made unique.</param>
        /// <returns>A unique string.</returns>
        public static String MakeUnique(this String input)
        {
            // Appends "_" and 32 uppercase hex digits of a new Guid, which adds 33 characters to
            // the input.
            return MakeUnique(input, Guid.NewGuid());
        }

        public static String MakeUnique(this String input, Guid unique)
        {
            return input + "_" + unique.ToString()
                .Replace("-", String.Empty)
                .ToUpper(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// AES symetric encryption.
        /// </summary>
        /// <param name="clearText">The text that will be encrypted.</param>
        /// <param name="passphrase">The passphrase to use for encryption.</param>
        /// <param name="salt">The salt to use for encryption.</param>
        /// <returns>Encrypted base64 encoded string.</returns>
        public static String Encrypt(this String clearText, String passphrase, String salt)
        {
            // Null or empty text comes back unchanged, so Decrypt returns it as-is too. A null
            // salt, or one shorter than 8 ASCII bytes, throws in Rfc2898DeriveBytes.
            if (String.IsNullOrEmpty(clearText)) {
                return clearText;
            }

            if (String.IsNullOrEmpty(passphrase)) {
                throw new ArgumentNullException("passphrase");
            }

            // Generate the key from the shared secret and the salt
            using (var key = new Rfc2898DeriveBytes(passphrase, Encoding.ASCII.GetBytes(salt))) {
                // Create an AesManaged object
                // with the specified key and IV.
                using (var aes = new AesManaged()) {
                    // The key takes the first derived bytes and the IV the next ones: 32 bytes,
                    // then 16 with AesManaged defaults. Decrypt must draw them in this same order.
                    aes.Key = key.GetBytes(aes.KeySize / 8);
                    aes.IV = key.GetBytes(aes.BlockSize / 8);

                    // Create an encryptor to perform the stream transform.
                    using (var encryptor = aes.CreateEncryptor(aes.Key, aes.IV)) {
                        // Create the streams used for encryption.
                        using (var memoryStream = new MemoryStream()) {
                            using (var cryptoStream = new CryptoStream(memoryStream, encryptor,
                                CryptoStreamMode.Write)) {
                                // The writer and the CryptoStream must be disposed before
                                // memoryStream is read, so that the final padded block is flushed.
                                using (var streamWriter = new StreamWriter(cryptoStream)) {
                                    //Write all data to the stream.
                                    streamWriter.Write(clearText);
                                }
                            }

                            // Holds the ciphertext, always a whole number of 16-byte blocks,
                            // before Base64 encoding.
                            var clear = memoryStream.ToArray();

                            return Convert.ToBase64String(clear);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decrypt an AES encrypted string.
        /// </summary>
        /// <param name="cipherText">The text that will be decrypted.</param>
        /// <param name="passphrase">The passphrase to use for decryption, it must be the same passphrase that was used to encrypt the text.</param>
        /// <param name="salt">The salt to use for encryption, it must be the same salt that was used to encrypt the text.</param>
        /// <returns>The decrypted string.</returns>
        public static String Decrypt(this String cipherText, String passphrase, String salt)
        {
            // Requires the same passphrase and salt used by Encrypt. Text that is not Base64
            // throws FormatException, and a wrong key usually fails when the padding is checked.
            if (String.IsNullOrEmpty(cipherText)) {
                return cipherText;
            }

            if (String.IsNullOrEmpty(passphrase)) {
                throw new ArgumentNullException("passphrase");
            }

            // Generate the key from the shared secret and the salt
            using (var key = new Rfc2898DeriveBytes(passphrase, Encoding.ASCII.GetBytes(salt))) {
                // Create an AesManaged object
                // with the specified key and IV.
                using (var aes = new AesManaged()) {
                    aes.Key = key.GetBytes(aes.KeySize / 8);
                    aes.IV = key.GetBytes(aes.BlockSize / 8);

                    // Create a decrytor to perform the stream transform.
                    using (var decryptor = aes.CreateDecryptor(aes.Key, aes.IV)) {
                        // Create the streams used for decryption.                
                        using (var memoryStream = new MemoryStream(Convert.FromBase64String(cipherText))) {
                            using (var cryptoStream = new CryptoStream(memoryStream, decryptor,
                                CryptoStreamMode.Read)) {
                                using (var streamReader = new StreamReader(cryptoStream)) {
                                    return streamReader.ReadToEnd();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compress a string.
        /// </summary>
        /// <param name="text">The text that will be compressed.</param>
        /// <returns>A compressed base64 encoded string.</returns>
        public static String Compress(this String text)
        {
            if (String.IsNullOrEmpty(text)) {
                return text;
            }

            using (var memory = new MemoryStream()) {
                var bytes = Encoding.UTF8.GetBytes(text);
                byte[] writeData;
                byte[] temp;

                // leaveOpen keeps memory usable after the GZipStream is disposed, and disposing it
                // writes the gzip trailer, so the read must come after this block.
                using (var gzip = new GZipStream(memory, CompressionMode.Compress, true)) {
                    gzip.Write(bytes, 0, bytes.Length);
                }

                memory.Position = 0;

                writeData = new byte[memory.Length];

                // A MemoryStream returns every requested byte, so this one Read copies the whole
                // compressed buffer.
                memory.Read(writeData, 0, writeData.Length);

                // So we add an int at the front of this blob to tell how big the
                // uncompressed size was.
                temp = new byte[writeData.Length + 4];

                // The 4-byte prefix is the UTF-8 byte count, not the character count. "héllo" has
                // 5 characters but stores 6. It uses BitConverter's machine byte order.
                Buffer.BlockCopy(writeData, 0, temp, 4, writeData.Length);
                Buffer.BlockCopy(BitConverter.GetBytes(bytes.Length), 0, temp, 0, 4);

                return Convert.ToBase64String(temp);
            }
        }

        /// <summary>
        /// Decompress a string.
        /// </summary>
        /// <param name="text">The text that will be decompressed.</param>
        /// <returns>A string that was compressed.</returns>
        public static String Decompress(this String text)
        {
            if (String.IsNullOrEmpty(text)) {
                return text;
            }

            using (var memory = new MemoryStream()) {
                var bytes = Convert.FromBase64String(text);
                // Expects the layout Compress writes: a 4-byte length and then gzip data.
                var nbytes = BitConverter.ToInt32(bytes, 0);

                memory.Write(bytes, 4, bytes.Length - 4);

                var temp = new byte[nbytes];

                memory.Position = 0;

                using (var gzip = new GZipStream(memory, CompressionMode.Decompress)) {
                    var offset = 0;
                    int read;

                    // Read may return fewer bytes than asked for, so the loop keeps going until
                    // the buffer is full or the stream ends.
                    while (offset < temp.Length && (read = gzip.Read(temp, offset, temp.Length - offset)) > 0) {
                        offset += read;
                    }
                }

                // If the stream ends early, the unfilled tail of temp decodes as '\0' characters.
                return Encoding.UTF8.GetString(temp);
            }
        }

        /// <summary>
        /// SHA512 one way hash.
        /// </summary>
        /// <param name="text">The text that will be hashed.</param>
        /// <returns>One way hash of input text.</returns>
        public static String Hash_SHA512(this String text)
        {
            // Returns 128 uppercase hex characters of the SHA-512 hash of the UTF-8 bytes. Null
            // text throws.
            using (var sha512 = new SHA512Managed()) {
                var stringBuilder = new StringBuilder();

                foreach (var b in sha512.ComputeHash(Encoding.UTF8.GetBytes(text),
                    0, Encoding.UTF8.GetByteCount(text))) {
                    stringBuilder.Append(b.ToString("X2"));
                }

                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// MD5 checksum.
        /// </summary>
        /// <param name="text">The text that will be checksummed.</param>
        /// <returns>MD5 checksum of input text.</returns>
        public static byte[] MD5Checksum(this String text)
        {
            // Hashes the UTF-16LE bytes, so the result differs from an MD5 of the same text's
            // UTF-8 bytes. It returns the raw 16 bytes, not hex.
            using (var md5 = new MD5CryptoServiceProvider()) {
                return md5.ComputeHash(Encoding.Unicode.GetBytes(text),
                    0, Encoding.Unicode.GetByteCount(text));
            }
        }

        public static String Plural(Int32 number, String singularUnit, String pluralUnit)
        {
            // Only exactly 1 takes the singular, so 0 is plural. N0 groups thousands in the
            // current culture: 1234 with "item"/"items" gives "1,234 items".
            if (number == 1) {
                return String.Format("{0:N0} {1}", number, singularUnit);
            }

            return String.Format("{0:N0} {1}", number, pluralUnit);
        }

        public static String Plural(UInt64 number, String singularUnit, String pluralUnit)
        {
            if (number == 1) {
                return String.Format("{0:N0} {1}", number, singularUnit);
            }

            return String.Format("{0:N0} {1}", number, pluralUnit);
        }

        public static String Plural(Int64 number, String singularUnit, String pluralUnit)
        {
            if (number == 1) {
                return String.Format("{0:N0} {1}", number, singularUnit);
            }

            return String.Format("{0:N0} {1}", number, pluralUnit);
        }

        public static String P(this Int32 number, String singularUnit, String pluralUnit = null, Int32 pad = 0)
        {
            // The singular form ends in a space, so "1 file " is as wide as "2 files". Without
            // pluralUnit an "s" is appended. pad left-pads only the number.
            if (number == 1) {
                return String.Format("{0:N0}", number).PadLeft(pad, ' ') + " " + singularUnit + " ";
            }

            if (pluralUnit == null) {
                return String.Format("{0:N0}", number).PadLeft(pad, ' ') + " " + singularUnit + "s";
            }

            return String.Format("{0:N0}", number).PadLeft(pad, ' ') + " " + pluralUnit;
        }

        public static String P(this Double number, String singularUnit, String pluralUnit = null, Int32 pad = 10)
        {
            // Only exactly 1.0 takes the singular. Other values are rounded to whole numbers for
            // display.
            if (number == 1) {
                return String.Format("{0:N0}", number).PadLeft(pad, ' ') + " " + singularUnit + " ";
            }

            if (pluralUnit == null) {
                return String.Format("{0:N0}", number).PadLeft(pad, ' ') + " " + singularUnit + "s";
            }

            return String.Format("{0:N0}", number).PadLeft(pad, ' ') + " " + pluralUnit;
        }

        public static String P(this UInt64 number, String singularUnit, String pluralUnit = null)
        {
            // The number is right-aligned in 10 characters. The singular branch skips N0, but 1
            // prints the same either way.
            if (number == 1) {
                return String.Format("{0,10} {1} ", number, singularUnit);
            }

            if (pluralUnit == null) {
                return String.Format("{0,10:N0} {1}s", number, singularUnit);
            }

            return String.Format("{0,10:N0} {1}", number, pluralUnit);
        }

        public static String P(this Int64 number, String singularUnit, String pluralUnit = null)
        {
            if (number == 1) {
                return String.Format("{0,10} {1} ", number, singularUnit);
            }

            if (pluralUnit == null) {
                return String.Format("{0,10:N0} {1}s", number, singularUnit);
            }

            return String.Format("{0,10:N0} {1}", number, pluralUnit);
        }

        public static String SIBytes(this Int64 number)
        {
            // Each tier is strictly greater-than, so exactly 1024 prints "1,024 Bytes" and exactly
            // 1 GB prints "1,024 MB". Tiers above KB round to whole units: 3,145,728 gives "3 MB",
            // while 1536 gives "1.5 KB".
            Int64 unit = 1099511627776; // One TB

            if (number > unit) {
                return String.Format("{0:N0} TB", ((Double)number / (Double)unit));
            }

            unit /= 1024; // One GB

            if (number > unit) {
                return String.Format("{0:N0} GB", ((Double)number / (Double)unit));
            }

            unit /= 1024; // One MB

            if (number > unit) {
                return String.Format("{0:N0} MB", ((Double)number / (Double)unit));
            }

            unit /= 1024; // One KB

            if (number > unit) {
                return String.Format("{0:N1} KB", ((Double)number / (Double)unit));
            }

            return String.Format("{0:N0} Bytes", number);
        }

        /// <summary>
        /// Enforces a trailing backslash.
        /// </summary>
        /// <param name="path">The path which will get a trailing slash added/replaced if needed.</param>
        /// <returns>A path with a trailing backslash on the end.</returns>
        public static String EnforceTrailingBackslash(this String path)
        {
            var trimmedPath = path.Trim();

            // A trailing quote is replaced rather than kept: "C:\Dir\"" becomes "C:\Dir\". Empty
            // input becomes "\".
            if (trimmedPath.EndsWith("\"")) {
                // Remove the trailing double quote and replace with a backslash.
                trimmedPath = trimmedPath.Substring(0, trimmedPath.Length - 1) + "\\";
            }
            else if (!trimmedPath.EndsWith("\\")) {
                trimmedPath += @"\";
            }

            return trimmedPath;
        }

        public static String SIBytes(this Int32 number)
        {
            // Int32 tops out near 2 GB, so the TB branch is never taken. Every tier shows one
            // decimal, so 1536 gives "1.5 KB".
            Int64 unit = 1099511627776; // One TB

            if (number > unit) {
                return String.Format("{0:0.0} TB", ((Double)number / (Double)unit));
            }

            unit /= 1024; // One GB

            if (number > unit) {
                return String.Format("{0:0.0} GB", ((Double)number / (Double)unit));
            }

            unit /= 1024; // One MB

            if (number > unit) {
                return String.Format("{0:0.0} MB", ((Double)number / (Double)unit));
            }

            unit /= 1024; // One KB

            if (number > unit) {
                return String.Format("{0:0.0} KB", ((Double)number / (Double)unit));
            }

            return String.Format("{0:N0} Bytes", number);
        }

        /// <summary>
        /// Internal implementation only.
        /// </summary>
        private static char GetReplacementCharacter(char c)
        {
            if (c <= 31) {
                // Control codes 0–31 map into the Unicode Control Pictures block, so '\0' becomes
                // '␀' and '\t' becomes '␉'.
                return Char.ConvertFromUtf32(0x2400 + c)[0];
            }
            else {
                var replacement = c;

                switch (c) {
                    case '"':
                        replacement = '‴';
                        break;
                    case '<':
                        replacement = '≪';
                        break;
                    case '>':
                        replacement = '≫';
                        break;
                    case '|':
                        replacement = '¦';
                        break;
                    case ':':
                        replacement = '⫶';
                        break;
                    case '*':
                        replacement = '★';
                        break;
                    case '?':
                        replacement = '❓';
                        break;
                    case '\\':
                        replacement = '⍀';
                        break;
                    case '/':
                        replacement = '⌿';
                        break;
                    // Characters with no mapping are returned unchanged.
                    default:
                        replacement = c;
                        break;
                }

                return replacement;
            }
        }
    }
}
