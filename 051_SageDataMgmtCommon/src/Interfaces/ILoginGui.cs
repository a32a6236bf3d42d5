using System.Windows.Forms;
using Sage.DataMgmtCommon.DbObjs;

namespace Sage.DataMgmtCommon.Interfaces
{
	/// <summary>
	/// The dialogs that ask for a SQL server login and for a remote server.
	/// </summary>
	public interface ILoginGui
	{
		/// <summary>
		/// On OK, loginOptions.Connection holds the connection typed in.
		/// </summary>
		DialogResult ShowServerLoginDlg(LoginOptions loginOptions);

		DialogResult ShowRemoteServerDlg(out string remoteServer);
	}
}
