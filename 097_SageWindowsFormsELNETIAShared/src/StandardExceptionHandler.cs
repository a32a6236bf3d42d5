using System;
using System.Windows.Forms;

namespace Sage.Windows.Forms.ELNETIA.Shared
{
	/// <summary>
	/// Shows an error to the user the standard way: its message in an error box titled with the
	/// caller's caption. HandleException tells whether it was shown.
	/// </summary>
	public class StandardExceptionHandler
	{
		private readonly string _caption;

		public StandardExceptionHandler()
			: this(Application.ProductName)
		{
		}

		public StandardExceptionHandler(string caption)
		{
			_caption = caption;
		}

		public bool HandleException(Exception e)
		{
			if (e == null)
				return false;
			MessageBox.Show(e.Message, _caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return true;
		}
	}
}
