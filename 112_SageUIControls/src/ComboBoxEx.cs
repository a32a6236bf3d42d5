/*
 * Draws a ComboBox's items itself so each item can show an icon from an ImageList beside its text.
 * The constructor turns on owner drawing so that OnDrawItem paints each item. OnDrawItem looks up
 * a ComboBoxExItem's ImageIndex in the list set through the ImageList property, and draws any
 * other item as plain text.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Sage.UI.Controls
{
	public class ComboBoxEx : ComboBox
	{
		ImageList _imageList;
		///contstructor
		public ComboBoxEx()
		{
			// Without owner drawing, OnDrawItem would never run and no icons would appear.
			DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		}//end ctor


		///
		///Dispose
		///
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}

		[Category("Appearance")]
		[Description("ImageList for Item Icons")]
		public System.Windows.Forms.ImageList ImageList {
			get { return _imageList; }
			set { _imageList = value; }
		}



		/*
		///Methods:OnPaint
		*/
		protected override void OnPaint(PaintEventArgs args)
		{
			base.OnPaint (args);
		}//end OnPaint

		
		/* 
		///Handle an application's request to draw all or part of a specified item.
		*/
		protected override void OnDrawItem(DrawItemEventArgs args)
		{
			args.DrawBackground();
			args.DrawFocusRectangle();

			// Format the item text.
			if (args.Index != -1 && 
				this.Items[args.Index] is ComboBoxExItem)
			{
				ComboBoxExItem i = (ComboBoxExItem)this.Items[args.Index];

				// An item with the default -1 or an out-of-range index falls back to text only.
				if (_imageList != null && 
					i.ImageIndex >= 0 &&
					i.ImageIndex < _imageList.Images.Count)
				{
					ImageList.Draw(args.Graphics, args.Bounds.Left, args.Bounds.Top, i.ImageIndex);

					// With 16-pixel images, the text starts 16 pixels right of the icon.
					args.Graphics.DrawString(
						i.Text, 
						args.Font, 
						new SolidBrush(args.ForeColor), 
						args.Bounds.Left + _imageList.ImageSize.Width, 
						args.Bounds.Top);                    
				}
				else
				{
					args.Graphics.DrawString(
						i.Text, 
						args.Font, 
						new SolidBrush(args.ForeColor), 
						args.Bounds.Left, 
						args.Bounds.Top); 
				}					
			}			
			else if (args.Index != -1)
			{
				args.Graphics.DrawString(
					this.Items[args.Index].ToString(),
					args.Font,
					new SolidBrush(args.ForeColor),
					args.Bounds.Left,
					args.Bounds.Top);
			}
			else
			{
				// An index of -1 means no item, so the control's own Text is drawn.
				args.Graphics.DrawString(
					this.Text,
					args.Font,
					new SolidBrush(args.ForeColor),
					args.Bounds.Left,
					args.Bounds.Top);
			}

			base.OnDrawItem (args);

		}//end OnDrawItem




	}//end ComboBoxEx
}//end namespace
