namespace Sage.SQL
{
	/// <summary>
	/// Writing names into T-SQL.
	/// </summary>
	public static class String_Extensions
	{
		/// <summary>Doubles each closing bracket, so the name can stand between [ and ].</summary>
		public static string EscapeBrackets(this string name)
		{
			return name.Replace("]", "]]");
		}

		/// <summary>Doubles each single quote, so the text can stand in an N'...' literal.</summary>
		public static string EscapeQuotes(this string text)
		{
			return text.Replace("'", "''");
		}

		/// <summary>The name as a bracketed T-SQL identifier.</summary>
		public static string Bracketed(this string name)
		{
			return "[" + name.EscapeBrackets() + "]";
		}
	}
}
