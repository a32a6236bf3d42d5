using System.Windows.Forms;

namespace Sage.Installation.StateMachine
{
	/// <summary>
	/// Shows message boxes and dialogs for an installation on the user interface's thread.
	/// </summary>
	public interface IInstallationNotifier
	{
		DialogResult PostSafeMessageBox( string message, string caption, MessageBoxButtons button, MessageBoxIcon icon );

		DialogResult PostSafeDialog( Form dlg );
	}
}
