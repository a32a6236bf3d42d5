using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Security;
using Sage.AOF;
using Sage.Business.Security;
using Sage.Data.ELNETIA;

namespace Sage.MINOVIO.DataConnectionProvider
{
	/// <summary>
	/// Connects a user to a company data folder: EstablishConnection opens the folder's data, makes the
	/// session that ELNETIASessionFactory hands out, and, where security is enforced, logs the user in
	/// with the password. Dispose gives back the session that was there before.
	/// </summary>
	public class DataConnectionProvider : IDisposable
	{
		private readonly string _userName;
		private readonly SecureString _password;
		private readonly string _dataFolder;
		private object _previousSession;
		private bool _established;

		public DataConnectionProvider(string userName, SecureString password, string dataFolder)
		{
			_userName = userName ?? string.Empty;
			_password = password ?? new SecureString();
			_dataFolder = dataFolder;
		}

		/// <summary>Whether record-level security filters what the connection reads; the cloud lists turn it off.</summary>
		private static bool _recordLevelSecurity = true;

		public static void SetRecordLevelSecurityFlag(bool enabled)
		{
			_recordLevelSecurity = enabled;
		}

		public void EstablishConnection()
		{
			ELNETIASession session = new ELNETIASession(_dataFolder, _userName, PlainPassword());
			ConnectionProvider.EstablishCompanyConnections(session);
			if (session.ConnectionState != ELNETIASession.ConnectedState.Connected)
			{
				throw new DataException("Unable to connect to the data folder " + _dataFolder + ".");
			}

			WorkingSet workingSet = new WorkingSet();
			if (!_established)
			{
				_previousSession = workingSet.GetValue(Constants.Session, WorkingSetScope.Management);
			}
			workingSet.SetValue(Constants.Session, session, WorkingSetScope.Management);
			_established = true;

			if (SecurityServices.EnforceSecurityRestrictions())
			{
				UserServices users = new UserServices { SessionInfo = session, UserIdentifier = _userName, ClearTextPassword = _password };
				if (!users.ValidateCredentials(UserServices.AuthenticationIdentifier.User, false))
				{
					Dispose();
					throw new SecurityException("The user " + _userName + " can't log in to " + _dataFolder + ": " + users.GetLastAuthenticationError() + ".");
				}
			}
		}

		public void Dispose()
		{
			if (_established)
			{
				new WorkingSet().SetValue(Constants.Session, _previousSession, WorkingSetScope.Management);
				_established = false;
			}
		}

		private string PlainPassword()
		{
			IntPtr text = Marshal.SecureStringToGlobalAllocUnicode(_password);
			try
			{
				return Marshal.PtrToStringUni(text);
			}
			finally
			{
				Marshal.ZeroFreeGlobalAllocUnicode(text);
			}
		}
	}
}
