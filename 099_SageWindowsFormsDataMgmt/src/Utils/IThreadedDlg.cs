using System.Windows.Forms;

namespace Sage.Windows.Forms.DataMgmt.Utils
{
	/// <summary>
	/// A dialog that ThreadedFormInvoker shows on a thread of its own.
	/// </summary>
	public interface IThreadedDlg
	{
		Form Form { get; }
	}
}
