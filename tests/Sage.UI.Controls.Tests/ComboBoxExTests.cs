/*
 * Tests ComboBoxEx drawing and ComboBoxExItem validation. A subclass exposes the protected
 * OnDrawItem so that one item can be drawn onto a bitmap and its pixels checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NUnit.Framework;

namespace Sage.UI.Controls.Tests
{
	[TestFixture]
	public class ComboBoxExTests
	{
		/// <summary>Lets the test draw one item as the list would.</summary>
		private class DrawnComboBox : ComboBoxEx
		{
			public void Draw(Graphics graphics, Rectangle bounds, int index)
			{
				// Draws with a black foreground on a white background, no state flags, and the
				// default font.
				OnDrawItem(new DrawItemEventArgs(graphics, SystemFonts.DefaultFont, bounds, index, DrawItemState.None, Color.Black, Color.White));
			}
		}

		[Test]
		public void ItemIsDrawnWithItsIconLeftOfTheText()
		{
			using (ImageList images = new ImageList())
			using (Bitmap icon = new Bitmap(16, 16))
			using (Bitmap canvas = new Bitmap(100, 16))
			using (Graphics graphics = Graphics.FromImage(canvas))
			{
				// A solid red 16x16 icon makes the icon's area easy to find by pixel.
				using (Graphics g = Graphics.FromImage(icon)) { g.Clear(Color.Red); }
				images.Images.Add(icon);
				DrawnComboBox combo = new DrawnComboBox();
				combo.ImageList = images;
				combo.Items.Add(new ComboBoxExItem("Payables", 0));

				combo.Draw(graphics, new Rectangle(0, 0, 100, 16), 0);

				// (8, 8) is inside the 16-pixel icon at the left; (40, 8) is past it, where the
				// text and background are.
				Assert.AreEqual(Color.Red.ToArgb(), canvas.GetPixel(8, 8).ToArgb());
				Assert.AreNotEqual(Color.Red.ToArgb(), canvas.GetPixel(40, 8).ToArgb());
			}
		}

		[Test]
		public void EmptyTextIsRefusedWithItsMessage()
		{
			// Empty text throws ArgumentNullException, and its message mentions that the text is
			// empty.
			ArgumentNullException error = Assert.Throws<ArgumentNullException>(() => new ComboBoxExItem(""));

			StringAssert.Contains("empty", error.Message);
		}
	}
}
