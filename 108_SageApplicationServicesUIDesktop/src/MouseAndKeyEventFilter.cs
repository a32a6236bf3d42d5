using System;
using System.Windows;
using System.Windows.Forms;
using System.Linq;
using Sage.Diagnostics;
namespace Sage.ApplicationServices.UI.Desktop
{
	//----------------------------------------
	// This class filters out Mouse Move and Mouse Click messages           
	// so that when a module is initializing user clicks will not         
	// screw things up. Keyboard messages are filtered out as well.
	//---------------------------------------------
	public class MouseAndKeyEventFilter : IMessageFilter
	{
		/// <summary>
		/// Starts false, so a new filter blocks input until this is set.
		/// </summary>
		private bool _disableFilter;

		/// <summary>
		/// Setting this to true lets every message through without removing the filter from the
		/// message loop.
		/// </summary>
		public bool DisableFilter
		{
			get { return _disableFilter; }
			set { _disableFilter = value; }
		}


		/// <summary>
		/// Returning true swallows the message before any control sees it; false lets it dispatch
		/// normally.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			if (_disableFilter)
				return false;
			//Was way too confusing to match messages to constants assigned to them
			//Thus, the Hex values are just listed

			//Hex 200-201 is 512-513 - WM_MOUSEMOVE and WM_LBUTTONDOWN
			//Hex 202-203 is 514-515 - WM_LBUTTONUP and WM_LBUTTONDBLCLK
			//Hex 204-205 is 516-517 - WM_RBUTTONDOWN and WM_RBUTTONUP
			//Hex 206-209 is 518-521 - WM_RBUTTONDBLCLK, WM_MBUTTONDOWN, WM_MBUTTONUP and WM_MBUTTONDBLCLK
			//Hex 20A is 522 - WM_MOUSEWHEEL

			//If one of those messages is involved, return true.  
			//Returning true will drop the event from the fifo queue.  
			if(m.Msg >= 512  && m.Msg <= 522 )
				return true;

			//Hex 100-101-102-103 is 256-257-258-259 - Keydown, Keyup, Char, Deadchar, 
			//Hex 104-105-106-107 is 260-261-262-263 - Syskeydown, syskeyup, syschar, and sysdeadchar,
			//Hex 108-109 is 264-265 - the rest of the keyboard message range, up to unichar. 
			else if(m.Msg >= 256  && m.Msg <= 265 )
				return true;

			// Everything outside the mouse range 512-522 and keyboard range 256-265 passes
			// through, including paint and timer messages.
			return false;
		}
	}
}
