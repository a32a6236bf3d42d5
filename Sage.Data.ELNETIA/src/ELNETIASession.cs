using System;
using Sage.AOF;

namespace Sage.Data.ELNETIA
{
	/// <summary>
	/// A user's session with a company: its data folder, the user, and, once ConnectionProvider has
	/// established them, the connection infos and the company read from the folder's data.
	/// </summary>
	public class ELNETIASession : ISession
	{
		public enum ConnectedState
		{
			Disconnected,
			Connected,
			Failed
		}

		private string _applicationName = AppDomain.CurrentDomain.FriendlyName;
		private string _companyDataFolder = "";
		private string _userName = "";
		private string _password = "";
		private string _company = "";
		private string _companyId = "";
		private ConnectedState _connectionState = ConnectedState.Disconnected;
		private AccountingConnectionInfo _companyDataFolderConnection;
		private AccountingConnectionInfo _coreConnection;

		public ELNETIASession()
		{
		}

		public ELNETIASession(string companyDataFolder, string userName, string password)
		{
			_companyDataFolder = companyDataFolder;
			_userName = userName;
			_password = password;
		}

		public string ApplicationName
		{
			get { return _applicationName; }
			set { _applicationName = value; }
		}

		public string CompanyDataFolder
		{
			get { return _companyDataFolder; }
		}

		public string UserName
		{
			get { return _userName; }
		}

		public string Password
		{
			get { return _password; }
		}

		/// <summary>The company's name (CTL_TS_COMPANY_INFORMATION.CMPNAME).</summary>
		public string Company
		{
			get { return _company; }
			set { _company = value; }
		}

		/// <summary>The company's data folder ID (CTL_TS_COMPANY_INFORMATION.DATAFID).</summary>
		public string CompanyId
		{
			get { return _companyId; }
			internal set { _companyId = value; }
		}

		public string CompanyDataFolderId
		{
			get { return _companyId; }
		}

		public ConnectedState ConnectionState
		{
			get { return _connectionState; }
			internal set { _connectionState = value; }
		}

		public AccountingConnectionInfo CompanyDataFolderConnection
		{
			get { return _companyDataFolderConnection; }
			internal set { _companyDataFolderConnection = value; }
		}

		/// <summary>The installation's own (system) data, in the application data folder.</summary>
		public AccountingConnectionInfo CoreConnection
		{
			get { return _coreConnection; }
			internal set { _coreConnection = value; }
		}
	}
}
