using System;
using System.Runtime.InteropServices;

namespace Sage.ApplicationServices.UI
{
	/// <summary>
	/// The move/archive wizard as COM clients see it: the move XML and the window's settings are set
	/// first, then ShowDialog runs the wizard and returns 1 when it finished, else 0.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IArchiveWizard
	{
		int ShowDialog(IntPtr parentHandle);

		string Text { get; set; }

		string XML { set; }

		void SetIcon(string module, int resourceID);

		void SetIconWithIndex(string module, int iconIndex);

		void SetCurrentConnection(object currentConnectionInfo);

		void SetClientSize(int width, int height);

		void SetMinimumSize(int width, int height);

		void SetClientDataHashTableEntry(string hashKey, object hashObject);
	}
}
