using Sage.Installation.StateMachine;

namespace Sage.DataMgmtCommon.Interfaces
{
	/// <summary>
	/// The window that shows an installation while it runs.
	/// </summary>
	public interface IInstallationGui
	{
		void ShowInstallationWindow(BaseInstallation installation);

		/// <summary>
		/// True while the installation window is still open.
		/// </summary>
		bool GetWindowStatus();
	}
}
