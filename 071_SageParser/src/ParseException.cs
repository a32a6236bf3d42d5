using System;

namespace Sage.Parser
{
	/// <summary>
	/// Raised by a parser when parsing fails; Status tells why.
	/// </summary>
	public class ParseException : Exception
	{
		private ParseStatus m_status;

		/// <summary>
		/// Constructor
		/// </summary>
		public ParseException(ParseStatus status, string message, Exception innerException)
			: base(message, innerException)
		{
			m_status = status;
		}

		/// <summary>
		/// Why the parse failed.
		/// </summary>
		public ParseStatus Status
		{
			get { return m_status; }
		}
	}
}
