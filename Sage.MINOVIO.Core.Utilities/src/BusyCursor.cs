using System;
using System.Windows.Forms;

namespace Sage.MINOVIO.Core.Utilities
{
	/// <summary>
	/// Shows the wait cursor until disposed, then the cursor shown before.
	/// </summary>
	public sealed class BusyCursor : IDisposable
	{
		private readonly Cursor _previous = Cursor.Current;

		public BusyCursor()
		{
			Cursor.Current = Cursors.WaitCursor;
		}

		public void Dispose()
		{
			Cursor.Current = _previous;
		}
	}
}
