using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Sage.Security.Cryptography
{
    /// <summary>
    /// Makes <see cref="ISensitiveString"/>s. The text is held in a <see cref="SecureString"/>.
    /// </summary>
    public static class SensitiveStringBuilder
    {
        /// <summary>
        /// The text as a sensitive string; null gives null, as callers treat a missing login.
        /// </summary>
        public static ISensitiveString Build(string value)
        {
            return value == null ? null : new SensitiveString(value);
        }

        private sealed class SensitiveString : ISensitiveString
        {
            private readonly SecureString _value = new SecureString();

            public SensitiveString(string value)
            {
                foreach (char c in value)
                    _value.AppendChar(c);
                _value.MakeReadOnly();
            }

            public string GetValue()
            {
                IntPtr text = Marshal.SecureStringToGlobalAllocUnicode(_value);
                try
                {
                    return Marshal.PtrToStringUni(text, _value.Length);
                }
                finally
                {
                    Marshal.ZeroFreeGlobalAllocUnicode(text);
                }
            }
        }
    }
}
