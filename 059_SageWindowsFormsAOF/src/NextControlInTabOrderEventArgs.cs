using System;
using System.Windows.Forms;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Asks the host where Tab goes when it leaves a grid: the handler names the parent whose tab
	/// order is followed and the control that Tab leaves, and marks the event handled.
	/// </summary>
	public class NextControlInTabOrderEventArgs : EventArgs
	{
		public Control ParentControl { get; set; }
		public Control CurrentControl { get; set; }
		public bool Handled { get; set; }
	}
}
