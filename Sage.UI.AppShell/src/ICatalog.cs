using System.Windows.Forms;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The shell's catalog view of task folders and tasks.
	/// </summary>
	public interface ICatalog
	{
		TreeView Tree { get; }
	}
}
