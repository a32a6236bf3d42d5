using VelreLor.AccountingCore.Interfaces;

namespace Sage.Data.ELNETIA.Transactional
{
	/// <summary>
	/// A company data folder opened in a cursor mode, which the accounting services are handed
	/// (041 and 044 register it as their IVirtualDataFolder).
	/// </summary>
	public class DataFolder : IVirtualDataFolder
	{
		private readonly string _path;
		private readonly CursorMode _cursorMode;
		private readonly string _userName;
		private readonly string _password;

		public DataFolder(string path, CursorMode cursorMode, string userName, string password)
		{
			_path = path;
			_cursorMode = cursorMode;
			_userName = userName;
			_password = password;
		}

		public string Path
		{
			get { return _path; }
		}
	}
}
