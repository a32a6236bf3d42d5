using System;
using System.Data;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using Sage.Data.ELNETIA;
using Sage.Security.Cryptography;

namespace Sage.Business.Security
{
	/// <summary>Checks a user's credentials against the company's users (SEC_USERS).</summary>
	public class UserServices
	{
		public enum AuthenticationIdentifier
		{
			User
		}

		public enum UserError
		{
			None,
			InvalidUserCredentials,
			AccountDisabled,
			AccountExpired,
			TooManyLoginAttempts
		}

		private UserError _lastError = UserError.None;

		public ELNETIASession SessionInfo { get; set; }

		public string UserIdentifier { get; set; }

		public SecureString ClearTextPassword { get; set; }

		/// <summary>
		/// True when the user exists, the password's hash matches, the account is enabled and its password
		/// has not expired (unless allowExpiredPassword); the user is then the current user. Else false, and
		/// GetLastAuthenticationError tells why, and no one is logged in.
		/// </summary>
		public bool ValidateCredentials(AuthenticationIdentifier identifier, bool allowExpiredPassword)
		{
			SecurityServices.SetLoggedInUser(null);
			DataTable users;
			using (SecurityData data = new SecurityData(SessionInfo ?? SecuritySetup.RetrieveSession()))
			{
				users = data.Scan("SEC_USERS", "USER_ID = __user", SecurityData.Parameters("__user", UserIdentifier), null);
			}

			_lastError = UserError.InvalidUserCredentials;
			if (users.Rows.Count == 0 || !Convert.ToString(users.Rows[0]["PASSWORD_HASH"]).Equals(Hasher.ComputeHash(Hasher.HashFunction.SHA1, Password())))
			{
				return false;
			}

			DataRow user = users.Rows[0];
			if (Convert.ToInt32(user["DISABLED"]) != 0)
			{
				_lastError = UserError.AccountDisabled;
				return false;
			}
			if (!allowExpiredPassword && !(user["PASSWORD_EXPIRES"] is DBNull) &&
				DateTime.Parse(Convert.ToString(user["PASSWORD_EXPIRES"]), CultureInfo.InvariantCulture) <= DateTime.Now)
			{
				_lastError = UserError.AccountExpired;
				return false;
			}

			_lastError = UserError.None;
			SecurityServices.SetLoggedInUser(Convert.ToString(user["USER_ID"]));
			return true;
		}

		public UserError GetLastAuthenticationError()
		{
			return _lastError;
		}

		private string Password()
		{
			if (ClearTextPassword == null)
			{
				return string.Empty;
			}
			IntPtr text = Marshal.SecureStringToBSTR(ClearTextPassword);
			try
			{
				return Marshal.PtrToStringBSTR(text);
			}
			finally
			{
				Marshal.ZeroFreeBSTR(text);
			}
		}
	}
}
