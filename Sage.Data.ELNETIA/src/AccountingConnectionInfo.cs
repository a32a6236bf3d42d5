using System.Collections;
using System.Data.Common;
using Sage.Data.AOF;

namespace Sage.Data.ELNETIA
{
	/// <summary>
	/// The connection info of a company's accounting data: its data folder, user and password, read
	/// and written through ELNETIAAccessProvider. Flags set on it go into its connection string, so
	/// connections tagged differently are pooled apart.
	/// </summary>
	public class AccountingConnectionInfo : IConnectionInfo
	{
		private readonly string _dataFolder;
		private readonly string _userName;
		private readonly string _password;
		private readonly Hashtable _flags = new Hashtable();

		public AccountingConnectionInfo(string dataFolder, string userName, string password)
		{
			_dataFolder = dataFolder;
			_userName = userName;
			_password = password;
		}

		/// <summary>The company data folder.</summary>
		public string Database
		{
			get { return _dataFolder; }
		}

		public string UserName
		{
			get { return _userName; }
		}

		public string ConnectionString
		{
			get
			{
				DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
				builder["dbq"] = _dataFolder;
				builder["uid"] = _userName;
				builder["pwd"] = _password;
				foreach (DictionaryEntry flag in _flags)
				{
					builder[(string)flag.Key] = flag.Value;
				}
				return builder.ConnectionString;
			}
		}

		public string Provider
		{
			get { return typeof(ELNETIAAccessProvider).AssemblyQualifiedName; }
		}

		public void SetFlag(string name, string value)
		{
			_flags[name] = value;
		}
	}
}
