using Sage.UI.AppShell;

namespace Sage.ApplicationServices.UI.Desktop
{
	/// <summary>
	/// The operator signed in to a desktop: the shell keeps the ID and password in its global data
	/// store under its own ID followed by "UserID" and "Password"; either is empty when not set.
	/// </summary>
	public class DesktopOperator
	{
		private readonly string _id;
		private readonly string _password;

		public DesktopOperator(IAppShell appshell)
		{
			_id = GetValue(appshell, "UserID");
			_password = GetValue(appshell, "Password");
		}

		public string Id
		{
			get { return _id; }
		}

		public string Password
		{
			get { return _password; }
		}

		private static string GetValue(IAppShell appshell, string name)
		{
			string key = appshell.ID + name;
			return appshell.GlobalDataStore.Contains(key) ? (string)appshell.GlobalDataStore.GetData(key) : string.Empty;
		}
	}
}
