/*
 * Gives the box a right-click menu to copy or print its text; Print shows the print dialog, and
 * OnPrintPage then draws one page at a time, keeping in _nPrintFrom the point it has reached.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Sage.Windows.Forms.Controls
{
	/// <summary>
	/// A rich text box that can offer a context menu to copy or print its text.
	/// </summary>
	public class RichTextBoxWithPrint : RichTextBox
	{
		private bool _bProvideContextMenu = true;
		/// <summary>
		/// Index in Text of the first character not yet printed, advanced by each page's count.
		/// </summary>
		private int _nPrintFrom;

		public RichTextBoxWithPrint()
		{
			UpdateContextMenu();
		}

		/// <summary>Whether a right click offers Copy and Print.</summary>
		public bool ProvideContextMenu
		{
			get { return _bProvideContextMenu; }
			set
			{
				_bProvideContextMenu = value;
				UpdateContextMenu();
			}
		}

		private void UpdateContextMenu()
		{
			if (!_bProvideContextMenu)
			{
				ContextMenuStrip = null;
				return;
			}
			ContextMenuStrip menu = new ContextMenuStrip();
			menu.Items.Add("Copy", null, (s, e) => { if (SelectionLength > 0) Copy(); else Clipboard.SetText(Text); });
			menu.Items.Add("Print", null, (s, e) => Print());
			ContextMenuStrip = menu;
		}

		private void Print()
		{
			using (PrintDocument document = new PrintDocument())
			{
				// Reset so that each print job starts again at the first character.
				_nPrintFrom = 0;
				document.PrintPage += OnPrintPage;
				using (PrintDialog dialog = new PrintDialog())
				{
					dialog.Document = document;
					if (dialog.ShowDialog(this) == DialogResult.OK)
					{
						document.Print();
					}
				}
			}
		}

		private void OnPrintPage(object sender, PrintPageEventArgs e)
		{
			int chars, lines;
			string rest = Text.Substring(_nPrintFrom);
			// Counts how many characters of the rest fit inside the page margins; e.g. with 5,000
			// characters and 2,000 fitting, this page draws those 2,000, _nPrintFrom moves to
			// 2,000 and HasMorePages asks for another page.
			e.Graphics.MeasureString(rest, Font, e.MarginBounds.Size, StringFormat.GenericTypographic, out chars, out lines);
			e.Graphics.DrawString(rest.Substring(0, chars), Font, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);
			_nPrintFrom += chars;
			e.HasMorePages = _nPrintFrom < Text.Length;
		}
	}
}
