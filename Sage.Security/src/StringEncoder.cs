using System;
using System.Text;

namespace Sage.Security
{
	/// <summary>
	/// Encodes keys, such as a developer ID, into the form a security manager takes as a client ID.
	/// </summary>
	public static class StringEncoder
	{
		/// <summary>The Base64 text of the key's UTF-16 bytes; the same key always gives the same text.</summary>
		public static string EncodeKey(string key)
		{
			return Convert.ToBase64String(Encoding.Unicode.GetBytes(key ?? string.Empty));
		}
	}
}
