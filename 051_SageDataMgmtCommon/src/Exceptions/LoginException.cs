using System;

namespace Sage.DataMgmtCommon.Exceptions
{
	/// <summary>
	/// Thrown when a login fails.
	/// </summary>
	public class LoginException : Exception
	{
		/// <summary>
		/// Wraps the login failure text as the exception message.
		/// </summary>
		public LoginException(string message) : base(message)
		{}
	}
}
